using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// Reads the objects an Oracle snapshot file keeps: those of the schema named, or all.
	/// </summary>
	public class OracleXmlAsyncDescriber : AsyncDescriber
	{
		private readonly string path;
		private readonly string schemaName;

		public OracleXmlAsyncDescriber(IIocContainer container, string path, string schemaName) : base(container)
		{
			this.path = path;
			this.schemaName = schemaName;
		}

		public override IList<ComparedObject> Describe()
		{
			var provider = new OracleSnapshotMetadataProvider(Container, path);
			provider.Open();
			ServerInformation = provider.ServerInformation;
			IEnumerable<string> schemas = schemaName == null ? provider.GetSchemas() : new[] { schemaName };
			return schemas.SelectMany(provider.GetObjects).ToList();
		}
	}
}

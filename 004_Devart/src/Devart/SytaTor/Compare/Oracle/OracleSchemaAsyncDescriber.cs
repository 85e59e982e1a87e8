using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// Reads the objects of the given types of an Oracle database's schema, their DDL as the
	/// options script them.
	/// </summary>
	public class OracleSchemaAsyncDescriber : AsyncDescriber
	{
		private IDataConnectionSupport connection;
		private string database;
		private IOptionGroup options;
		private string[] objectTypes;

		public OracleSchemaAsyncDescriber(IIocContainer container) : base(container)
		{
		}

		public void Initialize(IDataConnectionSupport connection, string database, IOptionGroup options, string[] objectTypes)
		{
			this.connection = connection;
			this.database = database;
			this.options = options;
			this.objectTypes = objectTypes;
		}

		public override IList<ComparedObject> Describe()
		{
			var provider = new OracleDatabaseMetadataProvider(database, connection) { Options = options };
			ServerInformation = provider.ServerInformation;
			return provider.GetObjects(database).Where(o => objectTypes.Contains(o.ObjectType)).ToList();
		}
	}
}

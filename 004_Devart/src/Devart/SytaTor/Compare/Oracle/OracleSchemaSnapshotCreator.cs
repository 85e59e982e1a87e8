using System;
using System.Linq;
using Devart.SytaTor.Snapshot;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// Writes an Oracle snapshot file of what the describer reads, with the source's description
	/// and the server's version. Wrapped (encrypted) code is kept as the server gives it: the
	/// describer reads no wrapped source to decrypt.
	/// </summary>
	public class OracleSchemaSnapshotCreator : IStorageCreator
	{
		private readonly AsyncDescriber describer;
		private readonly string sourceDescription;
		private readonly string serverVersion;
		private readonly string destinationPath;
		private readonly bool compress;

		public OracleSchemaSnapshotCreator(AsyncDescriber describer, IDataConnectionSupport connection, string sourceDescription, string serverVersion,
			string destinationPath, bool compress, bool decryptObjects)
		{
			this.describer = describer;
			this.sourceDescription = sourceDescription;
			this.serverVersion = serverVersion;
			this.destinationPath = destinationPath;
			this.compress = compress;
		}

		public void Create()
		{
			var file = new SnapshotFile
			{
				SourceDescription = sourceDescription,
				ServerVersion = serverVersion,
				Created = DateTime.Now,
				Objects = describer.Describe().ToList()
			};
			file.Save(destinationPath, compress);
		}
	}
}

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// What a snapshot export reads (a database's schema, or a snapshot file) and where it writes
	/// the snapshot.
	/// </summary>
	public class DataSourceExportModel
	{
		public StorageTypes SourceType { get; set; } = StorageTypes.Database;

		public StorageTypes DestinationType { get; set; } = StorageTypes.Snapshot;

		public IDataConnectionSupport Connection { get; set; }

		public string Database { get; set; }

		public string SourcePath { get; set; }

		public string DestinationPath { get; set; }

		public bool CompressSnapshot { get; set; }

		public bool DecryptObjects { get; set; }
	}
}

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// The bindable properties of a destination control (a connection, a snapshot, a version-controlled
	/// file). DataConnection is the IDataConnectionSupport of the connection chosen.
	/// </summary>
	public enum DestinationProperty
	{
		DataConnection,
		Connection,
		ConnectionSupport,
		Database,
		Schema,
		SchemaName,
		ServerType,
		SnapshotPath,
		SnapshotInfo,
		RepositoryInfo,
		RevisionId,
		FileInVersionControlPath
	}
}

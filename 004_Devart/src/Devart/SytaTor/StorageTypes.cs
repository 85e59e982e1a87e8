using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// Where one side of a comparison is kept: a database (a connection and its schema), a snapshot
	/// file of one, or a snapshot file kept in a repository. The code names each store under
	/// several names (a destination's, a provider's, an Oracle screen's), which are one value.
	/// Flags, so a page can name the kinds it offers.
	/// </summary>
	[Flags]
	public enum StorageTypes
	{
		Database = 1,
		DatabaseServer = Database,
		Snapshot = 2,
		SnapshotDatabase = Snapshot,
		OracleSnapshot = Snapshot,
		VersionControlSystem = 4,
		OraclePersistSnapshot = VersionControlSystem,
		VersionedSnapshotDatabase = VersionControlSystem,
		ScriptFolder = 8
	}
}

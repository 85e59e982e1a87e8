/*
 * Reads an Oracle snapshot file as a comparison side. The base does the reading, and the two
 * overrides hand Oracle type names and snapshot details to OracleComparisonUtils.
 */
using Devart.Shell;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Snapshot;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// An Oracle snapshot file's side.
	/// </summary>
	public class OracleSnapshotMetadataProvider : SnapshotMetadataProvider
	{
		public OracleSnapshotMetadataProvider(IIocContainer container, string snapshotPath) : base(container, snapshotPath)
		{
		}

		protected override IDbDataType CreateDataType(string name)
		{
			return OracleComparisonUtils.CreateDataType(name);
		}

		protected override ISnapshotInfo CreateSnapshotInfo(SnapshotFile file)
		{
			// Passes the base's SnapshotPath and SchemaName along with the opened file.
			return OracleComparisonUtils.CreateSnapshotInfo(SnapshotPath, file, SchemaName);
		}
	}
}

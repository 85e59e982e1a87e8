/*
 * An Oracle side for a snapshot file kept under version control. Like the plain snapshot provider,
 * it leaves parsing to its base and builds data types and snapshot info through
 * OracleComparisonUtils.
 */
using Devart.Shell;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Snapshot;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// An Oracle snapshot file in a repository's working copy.
	/// </summary>
	public class OracleVersionedSnapshotMetadataProvider : VersionedSnapshotMetadataProvider
	{
		/// <summary>
		/// With no constructor arguments, the container is always the Oracle provider's, looked up
		/// by its id.
		/// </summary>
		public OracleVersionedSnapshotMetadataProvider() : base(ServiceManager.GetContainer(Constants.OracleProviderId))
		{
		}

		protected override IDbDataType CreateDataType(string name)
		{
			return OracleComparisonUtils.CreateDataType(name);
		}

		protected override ISnapshotInfo CreateSnapshotInfo(SnapshotFile file)
		{
			return OracleComparisonUtils.CreateSnapshotInfo(SnapshotPath, file, SchemaName);
		}
	}
}

using System;
using Devart.Shell;
using Devart.SytaTor.Compare;

namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// What an Oracle snapshot says of itself, and the schema it holds (the first, when more).
	/// </summary>
	public class OracleSnapshotInfo : ISnapshotInfo
	{
		public string FileName { get; set; }

		public string SourceDescription { get; set; }

		public string ServerVersion { get; set; }

		public DateTime Created { get; set; }

		public string SchemaName { get; set; }

		/// <summary>
		/// What the Oracle snapshot file says of itself; InvalidSnapshotException when it is none.
		/// </summary>
		public static OracleSnapshotInfo Read(string path)
		{
			var provider = new OracleSnapshotMetadataProvider(ServiceManager.GetContainer(Constants.OracleProviderId), path);
			provider.Open();
			return (OracleSnapshotInfo)provider.SnapshotInfo;
		}
	}
}

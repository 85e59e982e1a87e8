using Devart.Shell;
using Devart.SytaTor.VersionControl;
using Devart.SytaTor.VersionControl.Extensions;

namespace Devart.SytaTor.Compare.MetadataProviders
{
	/// <summary>
	/// A snapshot file in a repository's working copy: the file FileInVersionControlPath names
	/// under the repository's folder. RevisionId is the revision chosen, kept for the settings.
	/// </summary>
	public abstract class VersionedSnapshotMetadataProvider : SnapshotMetadataProvider
	{
		protected VersionedSnapshotMetadataProvider(IIocContainer container) : base(container, null)
		{
		}

		public IRepositoryInfo RepositoryInfo { get; set; }

		public string RevisionId { get; set; }

		public string FileInVersionControlPath { get; set; }

		public override string SnapshotPath => RepositoryInfo.GetFilePath(FileInVersionControlPath);

		public override StorageTypes Type => StorageTypes.VersionedSnapshotDatabase;

		public override string DisplayName => FileInVersionControlPath;
	}
}

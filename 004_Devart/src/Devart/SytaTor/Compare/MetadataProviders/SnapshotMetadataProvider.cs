using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Snapshot;

namespace Devart.SytaTor.Compare.MetadataProviders
{
	/// <summary>
	/// A snapshot file's side: its schemas and objects as the file keeps them (read on Open, or at
	/// their first use). SchemaName is the schema chosen, by default the file's first.
	/// </summary>
	public abstract class SnapshotMetadataProvider : IMetadataProvider
	{
		private SnapshotFile snapshot;
		private string schemaName;

		protected SnapshotMetadataProvider(IIocContainer container, string snapshotPath)
		{
			Container = container;
			SnapshotPath = snapshotPath;
		}

		public IIocContainer Container { get; }

		public virtual string SnapshotPath { get; }

		public virtual StorageTypes Type => StorageTypes.SnapshotDatabase;

		public string SchemaName
		{
			get => schemaName ?? GetSchemas().FirstOrDefault();
			set => schemaName = value;
		}

		public IServerInformation ServerInformation => new SnapshotServerInformation(Snapshot.ServerVersion, Container.Resolve<IServerInformation>());

		public virtual string DisplayName => Path.GetFileName(SnapshotPath);

		public bool IsValid => !string.IsNullOrEmpty(SnapshotPath) && File.Exists(SnapshotPath);

		public ISnapshotInfo SnapshotInfo => CreateSnapshotInfo(Snapshot);

		protected SnapshotFile Snapshot
		{
			get
			{
				if (snapshot == null)
				{
					Open();
				}
				return snapshot;
			}
		}

		/// <summary>
		/// Reads the file; InvalidSnapshotException when it is no snapshot.
		/// </summary>
		public void Open()
		{
			snapshot = SnapshotFile.Load(SnapshotPath, CreateDataType);
		}

		public IList<string> GetSchemas()
		{
			return Snapshot.Objects.Select(o => o.Owner).Distinct().OrderBy(s => s, StringComparer.Ordinal).ToList();
		}

		public IList<ComparedObject> GetObjects(string schema)
		{
			return Snapshot.Objects.Where(o => o.Owner == schema).ToList();
		}

		/// <summary>
		/// The provider's data type of the name a snapshot keeps.
		/// </summary>
		protected abstract IDbDataType CreateDataType(string name);

		protected abstract ISnapshotInfo CreateSnapshotInfo(SnapshotFile file);
	}
}

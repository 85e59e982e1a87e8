using System;
using System.IO;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The snapshot export dialog's model: the source's connection and schema, the snapshot file,
	/// and the check of them before the export runs (CheckProperties).
	/// </summary>
	public class DataSourceExportViewModel
	{
		protected readonly DataSourceExportModel model;
		protected readonly DataSourceExportForm view;
		protected readonly IIocContainer container;

		public DataSourceExportViewModel(DataSourceExportModel model, DataSourceExportForm view, IIocContainer container)
		{
			this.model = model;
			this.view = view;
			this.container = container;
		}

		public string Caption { get; set; }

		public virtual StorageTypes SupportedSources => StorageTypes.Database;

		public virtual StorageTypes SupportedDestinations => StorageTypes.Snapshot;

		public StorageTypes SourceType => model.SourceType;

		public IDataConnectionSupport Connection
		{
			get => model.Connection;
			set => model.Connection = value;
		}

		public string Database
		{
			get => model.Database;
			set => model.Database = value;
		}

		public string DestinationPath
		{
			get => model.DestinationPath;
			set => model.DestinationPath = value;
		}

		public bool CompressSnapshot
		{
			get => model.CompressSnapshot;
			set => model.CompressSnapshot = value;
		}

		/// <summary>
		/// Whether the source and the destination are given; an error is shown for the first that
		/// is not.
		/// </summary>
		protected virtual bool CheckProperties()
		{
			if (SourceType == StorageTypes.Database && (Connection == null || string.IsNullOrEmpty(Database)))
			{
				ServiceManager.Messages.ShowError(view, CompareSR.DataSourceExport_NoSource);
				return false;
			}
			if (string.IsNullOrEmpty(DestinationPath) || !Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(DestinationPath))))
			{
				ServiceManager.Messages.ShowError(view, CompareSR.DataSourceExport_NoDestination);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks the properties and writes the snapshot; false when a check failed.
		/// </summary>
		public bool Export()
		{
			if (!CheckProperties())
			{
				return false;
			}
			container.Resolve<DataSourceExport>(container, model).Export();
			return true;
		}
	}
}

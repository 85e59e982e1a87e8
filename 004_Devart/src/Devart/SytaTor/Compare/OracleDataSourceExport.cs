/*
 * Exports an Oracle source to a snapshot. The view model accepts only a database source and a
 * snapshot destination and validates them. The export class then builds a describer for the source
 * and a snapshot creator that writes to the destination path. Validation opens the connection,
 * rejects servers whose version number is below 9*10000 (90000), and replaces a "/" database name
 * with the connection's database. The creator's server version comes from the live connection or
 * from the source snapshot's metadata provider, and its source label comes from the connection
 * string or the snapshot path.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Devart.Data.Oracle;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Compare.Report;
using Devart.SytaTor.Compare.UI;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.Compare
{
	public class OracleDataSourceExportViewModel : DataSourceExportViewModel
	{
		public OracleDataSourceExportViewModel(DataSourceExportModel model, DataSourceExportForm view, IIocContainer container) : base(model, view, container)
		{
			Caption = CompareSR.DataSourceExportForm_Snapshot_Text;
		}
		
		public override StorageTypes SupportedSources => StorageTypes.Database;

		public override StorageTypes SupportedDestinations => StorageTypes.Snapshot;
		
		protected override bool CheckProperties()
		{
			bool ret = base.CheckProperties();
			// The Oracle checks run only after the base checks have passed, and only for a
			// database source.
			if (ret && SourceType == StorageTypes.Database)
			{
				Connection.Open();

				if (Connection.ServerInformation.ServerVersionNumber < 9*10000)
				{
					ServiceManager.Messages.ShowError(view, OracleCompareSR.SchemaComparison_SnapshotServerVersionNotSupported);
					return false;
				}

				// "/" is compared without regard to case. When it matches, it is replaced by the
				// database the opened connection reports.
				if (string.Equals(Database, "/", StringComparison.OrdinalIgnoreCase))
					Database = Connection.Database;
			}
			return ret;
		}
	}
	
	public class OracleDataSourceExport : DataSourceExport
	{
		public OracleDataSourceExport(IIocContainer container, DataSourceExportModel model) : base(container, model)
		{
		}
		
		protected override AsyncDescriber CreateDescriber()
		{
			// The resolved option group is set to defaults before the describer gets it, and the
			// describer is given every object type the Oracle schema comparison supports.
			OracleSchemaComparisonOptionGroup options = (OracleSchemaComparisonOptionGroup)container.Resolve<ISchemaComparisonOptionGroup>();
			options.SetDefaults();
			string[] objectTypes = new OracleSchemaComparison(container).SupportedObjectTypes;
			switch (model.SourceType)
			{
				case Devart.SytaTor.StorageTypes.Database:
					var describer = new OracleSchemaAsyncDescriber(container);
					describer.Initialize(model.Connection, model.Database, options, objectTypes);
					return describer;
				case Devart.SytaTor.StorageTypes.ScriptFolder:
					throw new NotImplementedException("ScriptFolder for ora");
				case Devart.SytaTor.StorageTypes.Snapshot:
					return new OracleXmlAsyncDescriber(container, model.SourcePath, null);
				default:
					throw new NotSupportedException(model.SourceType.ToString());
			}
		}
		
		protected override IStorageCreator CreateCreator(AsyncDescriber describer)
		{
			// The connection is passed only for a database source. Decryption is requested only
			// when the model asks for it and the source is a database. Building the server version
			// may open the connection.
			return new OracleSchemaSnapshotCreator(describer,
				model.SourceType == Devart.SytaTor.StorageTypes.Database ? model.Connection : null,
				GetSourceDescriptionInternal(), getLocalServerInformation().ServerVersion,
				model.DestinationPath, model.CompressSnapshot, model.DecryptObjects && model.SourceType == StorageTypes.Database);
		}
		
		/// <summary>
		/// For a database source, opens the model connection and returns its server information.
		/// For a snapshot, reads it from a metadata provider over SourcePath. Any other source type
		/// throws NotSupportedException.
		/// </summary>
		private Devart.SytaTor.IServerInformation getLocalServerInformation()
		{
			switch (model.SourceType)
			{
				case Devart.SytaTor.StorageTypes.Database:
					model.Connection.Open();
					return model.Connection.ServerInformation;

				case Devart.SytaTor.StorageTypes.Snapshot:
					var metadataProvider = new OracleSnapshotMetadataProvider(container, model.SourcePath);
					return metadataProvider.ServerInformation;

				default:
					throw new NotSupportedException(model.DestinationType.ToString());
			}
		}
		
		/// <summary>
		/// Builds the source label. Example: a Direct connection with Server=host1, empty Sid,
		/// ServiceName=svc1 and Port=1521 gives "host1 (svc1:1521)". Without Direct, the label is
		/// the Server value alone. A non-database source gives SourcePath.
		/// </summary>
		private string GetSourceDescriptionInternal()
		{
			if (model.SourceType == StorageTypes.Database)
			{
				var csBuilder = new OracleConnectionStringBuilder();
				csBuilder.ConnectionString = model.Connection.ConnectionString;
				object server; 
				if (csBuilder.Direct)
				{
					csBuilder.TryGetValue("Server", out object host);
					// The Sid is used when set. The ServiceName is used only when the Sid is null
					// or empty.
					string sidOrServiceName = string.IsNullOrEmpty(csBuilder.Sid)? csBuilder.ServiceName : csBuilder.Sid;
					server = $"{host} ({sidOrServiceName}:{csBuilder.Port})";
				}
				else
				{
					csBuilder.TryGetValue("Server", out server);
				}
				return server.ToString();
			}
			return this.model.SourcePath;
		}
	}
}

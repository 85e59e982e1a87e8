/*
 * Wires Oracle schema tools into the shell. It supplies the Oracle provider id and the options
 * name for script generation. It registers commands and bar controls, then binds handlers. Both
 * registration methods gate the export/import, utility and event monitor groups on the same
 * feature names, so a gated command gets its handler only under the same condition. The handlers
 * forward to the inherited GenerateScriptAs, ExportSchema and ImportSchema helpers, or to the
 * utility export/import wizards. Without a clicked object, they fall back to the explorer's
 * current Oracle connection or the default Oracle connection.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.SchemaTools;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Wizards.Export;
using Devart.SytaTor;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using IExplorerService = Devart.SytaTor.IExplorerService;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	[ModuleAttribute("19BB7595-D64F-4B54-A493-A77BD1C4EC1B", false, Feature = "SchemaTools")]
	[Guid("19BB7595-D64F-4B54-A493-A77BD1C4EC1B")]
	internal class OracleSchemaToolsModule : SchemaToolsModule
	{
		protected override Guid ProviderId
		{
			get
			{
				// Provider id the base module works with.
				return Constants.OracleProviderId;
			}
		}

		protected override string GenerateScriptAsOptionsName
		{
			get
			{
				// Matches the key declared by the Oracle generate-script-as options provider.
				return "OracleGenerateScriptAs";
			}
		}

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			// Base commands are registered before the Oracle-specific ones.
			base.RegisterCommands(commands);

			ICommandBarService cb = ServiceManager.CommandBars;
			// Groups are added before the commands that name them.
			commands.AddGroup("SchemaExport");
			commands.AddGroup("SchemaTools");

			// Nine script commands, one per script kind (create, drop, drop and create) and
			// target, are registered regardless of feature availability.
			commands.Add("SchemaExportGenerateScriptAsCreate", "SchemaExport", "Database", string.Empty, string.Empty, 1306);
			commands.Add("SchemaExportGenerateScriptAsCreateToNewFile", "SchemaExport", "Database", string.Empty, string.Empty, 1306);
			commands.Add("SchemaExportGenerateScriptAsCreateClipboard", "SchemaExport", "Database", string.Empty, string.Empty, 1306);
			commands.Add("SchemaExportGenerateScriptAsDrop", "SchemaExport", "Database", string.Empty, string.Empty, 1306);
			commands.Add("SchemaExportGenerateScriptAsDropToNewFile", "SchemaExport", "Database", string.Empty, string.Empty, 1306);
			commands.Add("SchemaExportGenerateScriptAsDropClipboard", "SchemaExport", "Database", string.Empty, string.Empty, 1306);
			commands.Add("SchemaExportGenerateScriptAsDropAndCreate", "SchemaExport", "Database", string.Empty, string.Empty, 1306);
			commands.Add("SchemaExportGenerateScriptAsDropAndCreateToNewFile", "SchemaExport", "Database", string.Empty, string.Empty, 1306);
			commands.Add("SchemaExportGenerateScriptAsDropAndCreateClipboard", "SchemaExport", "Database", string.Empty, string.Empty, 1306);

			// The menu entries and their handlers are gated by the same feature check in
			// RegisterCommandHandlers.
			if (ServiceManager.Features.IsAvailable("SchemaExportImport"))
			{
				//export/import
				commands.Add("ExportImportMenu", "SchemaExport", "Database", DbStringsRes.ExpImpText, DbStringsRes.ExpImpText, -1);
				// Creates the export/import submenu under "CRDatabaseMenu"; later controls attach
				// to it by the name "ExportImportMenu".
				cb.AddCommandBar(CommandBarType.MainMenu, "ExportImportMenu", DbStringsRes.ExpImpText, "CRDatabaseMenu", 2510, true);

				//export
				commands.Add("SchemaExport", "SchemaExport", "Database", DbStringsRes.SchemaExportMenuText, DbStringsRes.SchemaExportMenuTooltip, 1306);
				commands.Add("SchemaExportMenu", "SchemaExport", "Database", DbStringsRes.SchemaExportMenuText, DbStringsRes.SchemaExportMenuTooltip, 1306);

				//import
				commands.Add("SchemaImport", "SchemaExport", "Database", DbStringsRes.SchemaImportMenuText, DbStringsRes.SchemaImportMenuTooltip, 1305);
				commands.Add("SchemaImportMenu", "SchemaExport", "Database", DbStringsRes.SchemaImportMenuText, DbStringsRes.SchemaImportMenuTooltip, 1305);
			}

			if (ServiceManager.Features.IsAvailable("ExportImportUtility"))
			{
				// Export utility and import utility commands, separate from schema export/import.
				commands.Add("ExportUtility", "SchemaExport", "Database", OracleSR.UtilityExportMenuText, OracleSR.UtilityExportMenuTooltip, 1302);
				commands.Add("ImportUtility", "SchemaExport", "Database", OracleSR.UtilityImportMenuText, OracleSR.UtilityImportMenuTooltip, 1301);

				// These buttons name "ExportImportMenu" as their parent, the bar added in the
				// SchemaExportImport block above.
				cb.AddBarControl(CommandBarControlType.Button, "ExportUtility", "SchemaExport", "ExportImportMenu", 30);
				cb.AddBarControl(CommandBarControlType.Button, "ImportUtility", "SchemaExport", "ExportImportMenu", 40);
			}
			if (ServiceManager.Features.IsAvailable("EventMonitor"))
			{
				//event monitor
				commands.Add("EventMonitor", "SchemaTools", "Database", OracleSR.EventMonitorCmdText, OracleSR.EventMonitorCmdToolTip, 20003);
				// The event monitor button goes directly on "CRDatabaseMenu".
				cb.AddBarControl(CommandBarControlType.Button, "EventMonitor", "SchemaTools", "CRDatabaseMenu", 1530);
			}
		}

		protected override void RegisterCommandHandlers()
		{
			// Base handlers are bound first.
			base.RegisterCommandHandlers();
			// Commands without a suffix use OutputType.File, "ToNewFile" commands use
			// FileWithoutOpening, and "Clipboard" commands use Clipboard.
			CommandTarget.RegisterCommandHandlers("SchemaExportGenerateScriptAsCreate", "SchemaExport", GenerateScriptAsCreateNewDocument_Invoke);
			CommandTarget.RegisterCommandHandlers("SchemaExportGenerateScriptAsCreateToNewFile", "SchemaExport", GenerateScriptAsCreateNewFile_Invoke);
			CommandTarget.RegisterCommandHandlers("SchemaExportGenerateScriptAsCreateClipboard", "SchemaExport", GenerateScriptAsCreateClipboard_Invoke);
			CommandTarget.RegisterCommandHandlers("SchemaExportGenerateScriptAsDrop", "SchemaExport", GenerateScriptAsDropNewDocument_Invoke);
			CommandTarget.RegisterCommandHandlers("SchemaExportGenerateScriptAsDropToNewFile", "SchemaExport", GenerateScriptAsDropNewFile_Invoke);
			CommandTarget.RegisterCommandHandlers("SchemaExportGenerateScriptAsDropClipboard", "SchemaExport", GenerateScriptAsDropClipboard_Invoke);
			CommandTarget.RegisterCommandHandlers("SchemaExportGenerateScriptAsDropAndCreate", "SchemaExport", GenerateScriptAsDropAndCreateNewDocument_Invoke);
			CommandTarget.RegisterCommandHandlers("SchemaExportGenerateScriptAsDropAndCreateToNewFile", "SchemaExport", GenerateScriptAsDropAndCreateNewFile_Invoke);
			CommandTarget.RegisterCommandHandlers("SchemaExportGenerateScriptAsDropAndCreateClipboard", "SchemaExport", GenerateScriptAsDropAndCreateClipboard_Invoke);

			// Same feature names as in RegisterCommands, so each gated command is bound only when
			// it was also registered.
			if (ServiceManager.Features.IsAvailable("SchemaExportImport"))
			{
				CommandTarget.RegisterCommandHandlers("SchemaExport", "SchemaExport", SchemaExport_Invoke);
				CommandTarget.RegisterCommandHandlers("SchemaExportMenu", "SchemaExport", SchemaExportMenu_Invoke);
				CommandTarget.RegisterCommandHandlers("SchemaImport", "SchemaExport", SchemaImport_Invoke);
				CommandTarget.RegisterCommandHandlers("SchemaImportMenu", "SchemaExport", SchemaImportMenu_Invoke);
			}

			if (ServiceManager.Features.IsAvailable("ExportImportUtility"))
			{
				CommandTarget.RegisterCommandHandlers("ExportUtility", "SchemaExport", ExportUtility_Invoke);
				CommandTarget.RegisterCommandHandlers("ImportUtility", "SchemaExport", ImportUtility_Invoke);
			}

			if (ServiceManager.Features.IsAvailable("EventMonitor"))
			{
				CommandTarget.RegisterCommandHandlers("EventMonitor", "SchemaTools", EventMonitor_Invoke);
			}
		}

		/// <summary>
		/// Uses the explorer's current connection only when the explorer service is registered and
		/// that connection is an Oracle one; otherwise it asks the connection service for its
		/// Oracle default. Callers guard the result with ?. in case it is null.
		/// </summary>
		private IDataConnection GetDefaultConnection()
		{
			IIocContainer container = ServiceManager.GetContainer(Constants.OracleProviderId);
			IDataConnection conn = container.IsRegistered<IExplorerService>() ? container.Resolve<IExplorerService>().CurrentConnection : null;
			if (conn == null || conn.Provider != Constants.OracleProviderId)
				conn = ServiceManager.GetService<IDataConnectionService>().GetDefaultConnection(Constants.OracleProviderId);
			return conn;
		}

		/// <summary>
		/// With export true it runs an OracleExportWizard, otherwise an ImportWizard. The
		/// connection comes from the clicked object, then from the current connection when it is
		/// Oracle. Failing that, it creates and expands a new Oracle connection when none exist at
		/// all, or otherwise takes the default Oracle connection. If none results, nothing is
		/// shown.
		/// </summary>
		private static void ExportUtility(bool export, object instance)
		{
			IDataConnectionSupport conn = PopupProviderUtils.GetConnectionSupportByObject(instance, false);
			if (conn == null)
			{
				IDataConnection defaultConnection = DataConnectionUtils.GetCurrentConnection();
				// The ?. makes a missing current connection count as non-Oracle, so the fallback
				// runs.
				if (defaultConnection?.Provider != Constants.OracleProviderId)
				{
					IDataConnectionService dataConnectionService = ServiceManager.GetService<IDataConnectionService>();
					//if there are no any connections - creating
					if (dataConnectionService.Count == 0)
					{
						defaultConnection = Events.Connectivity.CreateConnection(Constants.OracleProviderId, null);
						Events.DatabaseExplorer.ExpandNode(defaultConnection);
					}
					else
					{
						defaultConnection = dataConnectionService.GetDefaultConnection(Constants.OracleProviderId);
					}
				}

				//if there are still no connections
				if (defaultConnection == null)
				{
					// Silently ends the command when no connection could be found or created.
					return;
				}

				conn = defaultConnection.ConnectionSupport;
			}
			IIocContainer container = ServiceManager.GetContainer(Constants.OracleProviderId);

			IWizard wizard = null;
			if (export)
				wizard = new OracleExportWizard(container);
			else
				wizard = new ImportWizard(container);
			try
			{
				wizard.SetProperty("ConnectionSupport", conn);
				// A schema is preselected only when the command was invoked on an OracleSchema
				// node.
				if (instance is OracleSchema)
					wizard.SetProperty("Schema", instance);
				wizard.Execute();
			}
			catch (OperationCanceledException)
			{
			}
		}

		private void SchemaExport_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IIocContainer container = ServiceManager.GetContainer(Constants.OracleProviderId);
			// The clicked object is offered both as a database object and as a connection;
			// whichever cast fails passes null.
			ExportSchema(new OracleSchemaExportWizard(container), instance as IDbObject, instance as IDataConnectionSupport);
		}

		private void SchemaExportMenu_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnection conn = GetDefaultConnection();
			IIocContainer container = ServiceManager.GetContainer(Constants.OracleProviderId);
			// Menu invocation has no selected object, so only the fallback connection is passed,
			// possibly null.
			ExportSchema(new OracleSchemaExportWizard(container), null, conn?.ConnectionSupport);
		}

		private void SchemaImport_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IIocContainer container = ServiceManager.GetContainer(Constants.OracleProviderId);
			// The clicked object is passed through uncast.
			ImportSchema(new OracleSchemaImportWizard(container), instance);
		}

		private void SchemaImportMenu_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnection conn = GetDefaultConnection();
			IIocContainer container = ServiceManager.GetContainer(Constants.OracleProviderId);
			// As with the export menu, only the fallback connection is passed.
			ImportSchema(new OracleSchemaImportWizard(container), conn?.ConnectionSupport);
		}

		private void GenerateScriptAsCreateClipboard_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			GenerateScriptAs(GeneateScriptType.Create, instance, OutputType.Clipboard);
		}

		private void GenerateScriptAsCreateNewDocument_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			GenerateScriptAs(GeneateScriptType.Create, instance, OutputType.File);
		}

		private void GenerateScriptAsCreateNewFile_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			GenerateScriptAs(GeneateScriptType.Create, instance, OutputType.FileWithoutOpening);
		}

		private void GenerateScriptAsDropAndCreateClipboard_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			GenerateScriptAs(GeneateScriptType.DropAndCreate, instance, OutputType.Clipboard);
		}

		private void GenerateScriptAsDropNewDocument_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			GenerateScriptAs(GeneateScriptType.Drop, instance, OutputType.File);
		}

		private void GenerateScriptAsDropNewFile_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			GenerateScriptAs(GeneateScriptType.Drop, instance, OutputType.FileWithoutOpening);
		}

		private void GenerateScriptAsDropClipboard_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			GenerateScriptAs(GeneateScriptType.Drop, instance, OutputType.Clipboard);
		}

		private void GenerateScriptAsDropAndCreateNewDocument_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			GenerateScriptAs(GeneateScriptType.DropAndCreate, instance, OutputType.File);
		}

		private void GenerateScriptAsDropAndCreateNewFile_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			GenerateScriptAs(GeneateScriptType.DropAndCreate, instance, OutputType.FileWithoutOpening);
		}

		private void ExportUtility_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			// The utility export and import handlers differ only in this flag.
			ExportUtility(true, instance);
		}

		private void ImportUtility_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			ExportUtility(false, instance);
		}

		private void EventMonitor_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			// The window is shown first, then bound to the current connection.
			IToolWindow toolWnd = ServiceManager.Windows.FindToolWindow(Constants.OracleEventMonitorToolWindowId);
			toolWnd.Show();

			// Only a hosted control implementing IConnectable receives the connection; with no
			// current connection it is set to null.
			IConnectable connectable = toolWnd.HostedControl as IConnectable;
			if (connectable != null)
				connectable.ConnectionSupport = DataConnectionUtils.GetCurrentConnection()?.ConnectionSupport;
		}
	}
}

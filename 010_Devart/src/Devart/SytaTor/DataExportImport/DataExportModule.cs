using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.DataExportImport
{
	internal class DataExportExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports() => new[] { typeof(DataExportModule) };
	}

	/// <summary>
	/// Export Data on a table's node in the Database Explorer and under Database › Export/Import:
	/// the data export wizard (the IWizard registered as DataExportWizard) on the node's table, else
	/// on the explorer's connection.
	/// </summary>
	[Module("3F0D6C2B-8E41-4B7A-9C55-6A1E2D7B9F10", false)]
	internal class DataExportModule : ModuleBase, ICommandTarget
	{
		private const string Group = "DataExport";

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			commands.AddGroup(Group);
			commands.Add("DataExport", Group, "Database", DataExportImportSR.DataExportCommand, DataExportImportSR.DataExportCommandTooltip, 1302);
			commands.Add("DataExportMenu", Group, "Database", DataExportImportSR.DataExportCommand, DataExportImportSR.DataExportCommandTooltip, 1302);
		}

		/// <summary>
		/// The menu command goes on the Export/Import menu, which the schema tools make.
		/// </summary>
		public override void Attach(IShellIntegration shellIntegration)
		{
			shellIntegration.AddCommandTarget(this);
			base.Attach(shellIntegration);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "DataExportMenu", Group, "ExportImportMenu", 50);
		}

		protected override void RegisterCommandHandlers()
		{
			CommandTarget.RegisterCommandHandlers("DataExport", Group, (ICommand command, ref CommandStatus status, object instance) =>
				Export(PopupProviderUtils.GetConnectionSupportByObject(instance, false), ((IDbObject)instance).FullName));
			CommandTarget.RegisterCommandHandlers("DataExportMenu", Group, (ICommand command, ref CommandStatus status, object instance) =>
				Export(DataConnectionUtils.GetCurrentConnection()?.ConnectionSupport, null));
		}

		/// <summary>
		/// Export Data stands on a table's node.
		/// </summary>
		CommandStatus ICommandTarget.UpdateCommand(ICommand command, object target)
		{
			if (command.Group != Group || command.Name != "DataExport")
			{
				return CommandStatus.Unhandled;
			}
			command.Visible = command.Enabled = PopupProviderUtils.GetDbObject(target, false)?.ObjectType == "Table"
				&& PopupProviderUtils.GetConnectionSupportByObject(target, false) != null;
			return CommandStatus.Handled;
		}

		CommandStatus ICommandTarget.InvokeCommand(ICommand command, object target)
		{
			return CommandStatus.Unhandled;
		}

		private static void Export(IDataConnectionSupport connectionSupport, string table)
		{
			var wizard = (DataExportWizard)ServiceManager.Container.Resolve<IWizard>(nameof(DataExportWizard), ServiceManager.GetContainer(Constants.OracleProviderId));
			wizard.ConnectionSupport = connectionSupport;
			wizard.TableName = table;
			wizard.Execute();
		}
	}
}

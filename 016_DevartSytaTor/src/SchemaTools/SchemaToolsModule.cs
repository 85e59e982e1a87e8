using System;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The schema tools of a provider: Generate Script As on the Database Explorer's object nodes,
	/// the schema export and import wizards on its schema nodes and under Database › Export/Import.
	/// The module is also a command target added before its own: it decides for which nodes the
	/// commands stand in the explorer's menu, and leaves the invoking to the handlers the derived
	/// module registers.
	/// </summary>
	public abstract class SchemaToolsModule : ModuleBase, ICommandTarget
	{
		private const string Group = "SchemaExport";

		private ICommandsIntegration commands;
		private IShellIntegration shellIntegration;

		protected abstract Guid ProviderId { get; }

		/// <summary>
		/// The option group of Generate Script As.
		/// </summary>
		protected abstract string GenerateScriptAsOptionsName { get; }

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			this.commands = commands;
			base.RegisterCommands(commands);
		}

		/// <summary>
		/// The menu variants of the export and import go on the Export/Import menu, once the derived
		/// module has added them.
		/// </summary>
		public override void Attach(IShellIntegration shellIntegration)
		{
			this.shellIntegration = shellIntegration;
			shellIntegration.AddCommandTarget(this);
			base.Attach(shellIntegration);
			if (commands.Contains("SchemaExportMenu", Group))
			{
				ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "SchemaExportMenu", Group, "ExportImportMenu", 10);
			}
			if (commands.Contains("SchemaImportMenu", Group))
			{
				ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "SchemaImportMenu", Group, "ExportImportMenu", 20);
			}
		}

		public override void Detach()
		{
			shellIntegration?.RemoveCommandTarget(this);
			shellIntegration = null;
			base.Detach();
		}

		/// <summary>
		/// Generate Script As stands on an object's node, the export and import on a schema's node.
		/// </summary>
		CommandStatus ICommandTarget.UpdateCommand(ICommand command, object target)
		{
			if (command.Group != Group)
			{
				return CommandStatus.Unhandled;
			}
			if (command.Name.StartsWith("SchemaExportGenerateScriptAs", StringComparison.Ordinal))
			{
				if (string.IsNullOrEmpty(command.Text) && command is CommandService.Command registered)
				{
					registered.Text = GetGenerateScriptAsText(command.Name);
				}
				command.Visible = command.Enabled = GetScriptedObject(target) != null;
				return CommandStatus.Handled;
			}
			if (command.Name == "SchemaExport" || command.Name == "SchemaImport")
			{
				command.Visible = command.Enabled = PopupProviderUtils.GetConnectionSupportByObject(target, true) != null;
				return CommandStatus.Handled;
			}
			return CommandStatus.Unhandled;
		}

		CommandStatus ICommandTarget.InvokeCommand(ICommand command, object target)
		{
			return CommandStatus.Unhandled;
		}

		/// <summary>
		/// The menu text of a Generate Script As command (registered without one): its script type
		/// and where the script goes, as its name tells.
		/// </summary>
		private static string GetGenerateScriptAsText(string name)
		{
			string kind = name.Contains("DropAndCreate") ? SchemaToolsSR.ScriptAsDropAndCreate : name.Contains("Drop") ? SchemaToolsSR.ScriptAsDrop : SchemaToolsSR.ScriptAsCreate;
			string output = name.EndsWith("ToNewFile", StringComparison.Ordinal) ? SchemaToolsSR.ScriptToFile
				: name.EndsWith("Clipboard", StringComparison.Ordinal) ? SchemaToolsSR.ScriptToClipboard : SchemaToolsSR.ScriptToDocument;
			return string.Format(SchemaToolsSR.GenerateScriptAsCommand, SR.ShemaExportGenerateScriptAs, kind, output);
		}

		/// <summary>
		/// An object of a schema, neither a schema nor a folder.
		/// </summary>
		private static IDbObject GetScriptedObject(object instance)
		{
			IDbObject dbObject = PopupProviderUtils.GetDbObject(instance, false);
			return dbObject is IDatabase || dbObject is IDbObjectCollection || PopupProviderUtils.GetConnectionSupportByObject(instance, false) == null ? null : dbObject;
		}

		/// <summary>
		/// The object's DDL of the script type, with the Generate Script As options: to the clipboard,
		/// to a new SQL document on the object's connection (File), or to a file the user names
		/// (FileWithoutOpening). An object the catalog lacks, or a failed read, is shown.
		/// </summary>
		protected void GenerateScriptAs(GeneateScriptType scriptType, object instance, OutputType outputType)
		{
			IDbObject dbObject = GetScriptedObject(instance);
			if (dbObject == null)
			{
				return;
			}
			IDataConnectionSupport connectionSupport = PopupProviderUtils.GetConnectionSupportByObject(instance, false);
			var options = (SchemaExportOptionGroup)ServiceManager.Options.StartEditGroup(GenerateScriptAsOptionsName);
			ServiceManager.Options.FinishEditGroup(GenerateScriptAsOptionsName, false);
			string text;
			try
			{
				text = ScriptGenerator.Generate(dbObject, scriptType, options.CreateComparisonOptions());
			}
			catch (Exception e) when (e is MessageException || e is DbException)
			{
				ServiceManager.HandleException(this, e);
				return;
			}
			switch (outputType)
			{
				case OutputType.Clipboard:
					Clipboard.SetText(text);
					break;
				case OutputType.File:
					ServiceManager.GetContainer(ProviderId).Resolve<IOpenDocumentProvider>().OpenSqlDocumentAsync(text, connectionSupport.DataConnectionModel, null);
					break;
				case OutputType.FileWithoutOpening:
					using (var dialog = new SaveFileDialog { Filter = SchemaToolsSR.SqlFileFilter, FileName = dbObject.Name + ".sql" })
					{
						if (dialog.ShowDialog(ServiceManager.MainWindow) == DialogResult.OK)
						{
							File.WriteAllText(dialog.FileName, text);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Runs the export wizard on the connection given or the object's, its schema chosen when the
		/// object is one.
		/// </summary>
		protected void ExportSchema(SchemaExportWizard wizard, IDbObject dbObject, IDataConnectionSupport connectionSupport)
		{
			wizard.ConnectionSupport = connectionSupport ?? PopupProviderUtils.GetConnectionSupportByObject(dbObject, false);
			if (dbObject is IDatabase)
			{
				wizard.Database = dbObject.Name;
			}
			wizard.Execute();
		}

		/// <summary>
		/// Runs the import wizard on the node's connection (or the connection given), into the
		/// node's schema when it is one.
		/// </summary>
		protected void ImportSchema(ExecuteScriptWizard wizard, object instance)
		{
			wizard.ConnectionSupport = PopupProviderUtils.GetConnectionSupportByObject(instance, false);
			if (instance is IDatabase database)
			{
				wizard.Database = database.Name;
			}
			wizard.Execute();
		}
	}
}

/*
 * Adds the SQL document commands to the shell. SqlDocumentExportModule exports the registration
 * and module types, and SqlExecutionRegistration registers the executor, the document opener and
 * the formatter under the provider id. SqlDocumentModule declares the commands, places them in the
 * File and Database menus and binds their handlers; each command pairs an invoke handler with an
 * update handler that sets Enabled or Checked from the active document. OpenDocument is the single
 * place where a SQL document is created and opened, and NewSql, OpenFile and the recent-file list
 * all go through it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor
{
	internal class SqlDocumentExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports() => new[] { typeof(SqlExecutionRegistration), typeof(SqlDocumentModule) };
	}

	[IocRegistration]
	internal class SqlExecutionRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			// All three registrations use the same provider id.
			builder.CreateContainer(Constants.OracleProviderId).Register<SqlExecutor, ISqlExecutor>();
			builder.CreateContainer(Constants.OracleProviderId).Register<SqlDocumentOpener, IOpenDocumentProvider>();
			builder.CreateContainer(Constants.OracleProviderId).Register<SqlCodeFormatter, ICodeFormatter>();
		}
	}

	/// <summary>
	/// File › New SQL, Open File… (a file of a document factory's extension opens in its document), Save (a Documenter document too), Close; Database › Execute (F5 in the document), Stop
	/// Execution, Query Profiling Mode. A new document is bound to the Database Explorer's connection, else the default
	/// one.
	/// </summary>
	[Module("5E2D8B17-9A4C-4F31-B6D0-3C7E1A9F2B46", false)]
	internal class SqlDocumentModule : ModuleBase
	{
		private const string Group = "SqlDocument";

		/// <summary>
		/// This is null whenever the active document is not a SqlDocument, including a Documenter
		/// document or no document at all.
		/// </summary>
		private static SqlDocument ActiveDocument => ServiceManager.Documents.ActiveDocument as SqlDocument;

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			commands.AddGroup(Group);
			commands.Add("NewSql", Group, "File", "New SQL", "Creates a SQL document", -1);
			commands.Add("OpenFile", Group, "File", "Open File...", "Opens a SQL file", -1);
			commands.Add("Save", Group, "File", "Save", "Saves the SQL document", -1);
			commands.Add("Close", Group, "File", "Close", "Closes the document", -1);
			commands.Add("Execute", Group, "Database", "Execute", "Executes the SQL document's script (F5)", -1);
			commands.Add("StopExecution", Group, "Database", "Stop Execution", "Stops the script's execution", -1);
			commands.Add("ProfilingMode", Group, "Database", ProviderSR.ProfilingMode, ProviderSR.ProfilingModeDescription, -1);
			// The File commands go to the File menu at positions 10 to 13 in this order; the
			// Database commands follow at 20 to 22.
			string[] file = { "NewSql", "OpenFile", "Save", "Close" };
			for (int i = 0; i < file.Length; i++)
				ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, file[i], Group, "FileMenu", 10 + i);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "Execute", Group, "CRDatabaseMenu", 20);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "StopExecution", Group, "CRDatabaseMenu", 21);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "ProfilingMode", Group, "CRDatabaseMenu", 22);
		}

		protected override void RegisterCommandHandlers()
		{
			// Picks from the recent-file list open through the same OpenFile path as the dialog.
			RecentFiles.Open = OpenFile;
			CommandTarget.RegisterCommandHandlers("NewSql", Group, NewSql_Invoke);
			CommandTarget.RegisterCommandHandlers("OpenFile", Group, OpenFile_Invoke);
			// Save uses Document_Update, so it is enabled for SQL and Documenter documents alike.
			CommandTarget.RegisterCommandHandlers("Save", Group, Save_Invoke, Document_Update);
			// Close works on any active document, not only SQL ones, and is disabled when no
			// document is open.
			CommandTarget.RegisterCommandHandlers("Close", Group,
				(ICommand command, ref CommandStatus status, object instance) => ServiceManager.Documents.Close(ServiceManager.Documents.ActiveDocument),
				(ICommand command, ref CommandStatus status, object instance) => command.Enabled = ServiceManager.Documents.ActiveDocument != null);
			// ActiveDocument?.IsExecuting == false evaluates to false when there is no SQL
			// document, so Execute is disabled then as well as during a run.
			CommandTarget.RegisterCommandHandlers("Execute", Group,
				(ICommand command, ref CommandStatus status, object instance) => ActiveDocument?.Execute(),
				(ICommand command, ref CommandStatus status, object instance) => command.Enabled = ActiveDocument?.IsExecuting == false);
			// Stop Execution is enabled only while the active SQL document is executing.
			CommandTarget.RegisterCommandHandlers("StopExecution", Group,
				(ICommand command, ref CommandStatus status, object instance) => ActiveDocument?.Cancel(),
				(ICommand command, ref CommandStatus status, object instance) => command.Enabled = ActiveDocument?.IsExecuting == true);
			// Toggles the active document's profiling mode; the update handler disables the
			// command when no SQL document is active and sets the check mark from the current
			// mode.
			CommandTarget.RegisterCommandHandlers("ProfilingMode", Group,
				(ICommand command, ref CommandStatus status, object instance) => ActiveDocument.ProfilingMode = !ActiveDocument.ProfilingMode,
				(ICommand command, ref CommandStatus status, object instance) =>
				{
					command.Enabled = ActiveDocument != null;
					command.Checked = ActiveDocument?.ProfilingMode == true;
				});
		}

		internal static SqlDocument OpenDocument(string name, IDataConnection connection = null)
		{
			// Connection fallback: the argument, else the Database Explorer's current connection,
			// else the provider's default connection.
			connection = connection ?? ServiceManager.GetService<IExplorerService>().CurrentConnection
				?? ServiceManager.GetService<IDataConnectionService>().GetDefaultConnection(Constants.OracleProviderId);
			var document = new SqlDocument(name, connection);
			ServiceManager.Documents.Open(document, document);
			return document;
		}

		private void NewSql_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			OpenDocument(NewDocumentName());
		}

		/// <summary>
		/// Asks the document service for a fresh name built from "SQL" and ".sql".
		/// </summary>
		internal static string NewDocumentName() => ServiceManager.Documents.NewDocumentName("SQL", ".sql");

		private void OpenFile_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			// OpenFilters is spliced between two filter entries, so it must be empty or consist of
			// whole description|pattern pairs, each ending in '|'.
			using (var dialog = new OpenFileDialog { Filter = "SQL files (*.sql)|*.sql|" + DocumentFactories.OpenFilters + "All files (*.*)|*.*" })
			{
				if (dialog.ShowDialog(ServiceManager.MainWindow) != DialogResult.OK)
					return;
				OpenFile(dialog.FileName);
			}
		}

		private static void OpenFile(string fileName)
		{
			// A missing file, such as a stale recent entry, is reported through HandleException
			// and is not added to the recent list.
			if (!File.Exists(fileName))
			{
				ServiceManager.HandleException(null, new FileNotFoundException($"Could not find file '{fileName}'.", fileName));
				return;
			}
			// A factory registered for the file's extension takes precedence; otherwise the file
			// opens as a SQL document named after the file.
			IDocumentFactory factory = DocumentFactories.FindByFile(fileName);
			if (factory != null)
				factory.CreateDocument(fileName);
			else
				OpenDocument(Path.GetFileName(fileName)).Open(fileName);
			// Both branches record the file in the recent list.
			RecentFiles.Add(fileName);
		}

		private void Save_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			// A Documenter document saves straight to its own FileName, with no dialog.
			if (ServiceManager.Documents.ActiveDocument is Documenter.DocumenterDocument documenter)
			{
				documenter.Control.Save(documenter.FileName);
				return;
			}
			SqlDocument document = ActiveDocument;
			string fileName = document.FileName;
			// A document that was never saved asks for a file name, offering its current name.
			// Cancelling leaves it unsaved and keeps it out of the recent list.
			if (fileName == null)
			{
				using (var dialog = new SaveFileDialog { Filter = "SQL files (*.sql)|*.sql", FileName = document.Name })
				{
					if (dialog.ShowDialog(ServiceManager.MainWindow) != DialogResult.OK)
						return;
					fileName = dialog.FileName;
				}
			}
			document.Save(fileName);
			RecentFiles.Add(fileName);
		}

		private void Document_Update(ICommand command, ref CommandStatus status, object instance)
		{
			// Save is enabled for a SQL document or a Documenter document, the two kinds that
			// Save_Invoke handles.
			command.Enabled = ActiveDocument != null || ServiceManager.Documents.ActiveDocument is Documenter.DocumenterDocument;
		}
	}
}

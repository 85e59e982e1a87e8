/*
 * Holds the fixed texts of the schema tools' menus, buttons, labels and result messages.
 */
namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of the schema tools: the command-line editors, Generate Script As, the export and the
	/// script execution wizards.
	/// </summary>
	public static class SchemaToolsSR
	{
		public static string OracleSchemaExportCommandLineSettingsEditor_Database => "Schema";
		public static string OracleSchemaImportCommandLineSettingsEditor_Database => "Schema";
		/// <summary>
		/// The Filter format pairs a display text with a pattern, separated by "|"; here SQL files
		/// and all files.
		/// </summary>
		public static string SqlFileFilter => "SQL files (*.sql)|*.sql|All files (*.*)|*.*";
		/// <summary>
		/// The trailing "..." follows the convention for commands that open a dialog.
		/// </summary>
		public static string ExecuteScriptMenuText => "Execute Script...";
		public static string ExecuteScriptMenuTooltip => "Executes a script file on a connection without opening it";
		/// <summary>
		/// "&amp;" makes the next letter the access key in Windows Forms, for example Alt+E, and is
		/// not displayed.
		/// </summary>
		public static string ExportButton => "&Export";
		public static string ExecuteButton => "&Execute";
		public static string ImportButton => "&Import";
		public static string ExecuteScriptCaption => "Execute Script";
		public static string ExecuteScriptPage_Caption => "Script";
		public static string ExecuteScriptPage_Description => "Choose the connection, the schema and the script file";
		public static string ExecuteScriptFinishPage_Caption => "Result";
		public static string ExecuteScriptFinishPage_Description => "The result of the script's execution";
		public static string InputFileLabel => "Script file:";
		public static string EncodingLabel => "Encoding:";
		public static string ConnectionLabel => "Connection:";
		public static string SchemaLabel => "Schema:";
		public static string OutputFileLabel => "Output file:";
		public static string OpenProject => "Open Project...";
		public static string SaveProject => "Save Project...";
		public static string SaveCommandLine => "Save Command Line...";
		public static string OpenScript => "Open the Script";
		public static string IncludeData => "Export the data of the tables";
		public static string AvailableObjects => "Available objects";
		public static string SelectedObjects => "Selected objects";
		public static string ErrorsStop => "Stop the export at the first error";
		public static string ErrorsIgnore => "Note the errors and go on";
		/// <summary>
		/// Composite format: the schema fills {0} and the target file {1}.
		/// </summary>
		public static string ExportSucceeded => "The schema {0} was exported to {1}";
		public static string ExportFailed => "The export did not complete";
		/// <summary>
		/// Takes three arguments; fewer make string.Format throw FormatException.
		/// </summary>
		public static string GenerateScriptAsCommand => "{0}: {1} {2}";
		public static string ScriptAsCreate => "Create";
		public static string ScriptAsDrop => "Drop";
		public static string ScriptAsDropAndCreate => "Drop and Create";
		public static string ScriptToDocument => "to New SQL Document";
		public static string ScriptToFile => "to File...";
		public static string ScriptToClipboard => "to Clipboard";
	}
}

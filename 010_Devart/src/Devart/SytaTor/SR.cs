/*
 * Static catalogs of user-facing texts: SR covers script execution, the command line, session
 * management, schema export and the DDL options, and ConsoleSR covers the console's error codes.
 * Each property returns a fixed literal, with no lookup. Placeholders such as {0} are filled by
 * string.Format at the call site; SqlExecutor, for example, formats RowsAffected, RowsFetched and
 * uses ExecutionCancelled.
 */
namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of script execution, the console's execute commands, the schema export and the DDL options.
	/// </summary>
	public static class SR
	{
		public static string UserAbort => "Aborted by the user";
		public static string CommandLineEditorCaption => "Save as Command Line";
		public static string CommandLineEditorSave => "Save...";
		public static string CommandLineEditorCopy => "Copy";
		/// <summary>
		/// WinForms dialog filter made of description and pattern pairs separated by '|', with
		/// patterns inside a pair separated by ';'. The first entry covers three script extensions
		/// and the second covers any file.
		/// </summary>
		public static string CommandLineFileFilter => "Command files (*.cmd;*.bat;*.sh)|*.cmd;*.bat;*.sh|All files (*.*)|*.*";
		public static string CommandLineExecuteArgument => "Executes a script file on a connection";
		public static string CommandLineOptionConnection => "The connection string";
		public static string CommandLineOptionErrorMode => "What an error ends in: ignore (go on), skip (leave the object out) or stop (the default)";
		public static string CommandLineOptionInputFile => "The script file to execute";
		public static string CommandLineOptionDatabase => "The database the script runs in";
		public static string CommandLineOptionEncoding => "The encoding of the script file (e.g. utf-8)";
		public static string ExecutingScriptPassword => "The password of the zip archive";
		/// <summary>
		/// {0} is the database name; the text warns that unqualified names resolve in that
		/// database.
		/// </summary>
		public static string WarningExecuteToDatabase => "The script runs in the database {0}: its unqualified names refer to it";
		public static string ExecuteProgressText => "Executing the script...";
		/// <summary>
		/// {0} is the database the script runs in.
		/// </summary>
		public static string ExecuteDatabaseProgressText => "Executing the script in the database {0}...";
		public static string ExecuteCompletedText => "The script was executed successfully";
		public static string ExecuteFailedText => "The script was executed with errors";
		public static string RestoreFinishPage_RestoreSuccessMsg => "The import completed successfully";
		public static string RestoreFinishPage_RestoreFailMsg => "The import failed";
		/// <summary>
		/// {0} is the row count and {1:F3} the seconds to three decimals. SqlExecutor passes the
		/// reader's RecordsAffected, never below 0, and the execute time, giving for example "3
		/// row(s) affected (0.125 s)".
		/// </summary>
		public static string RowsAffected => "{0} row(s) affected ({1:F3} s)";
		/// <summary>
		/// Same layout as above; SqlExecutor passes the fetched row count and the execute time plus
		/// the fetch time, so 0.120 + 0.030 gives "(0.150 s)".
		/// </summary>
		public static string RowsFetched => "{0} row(s) fetched ({1:F3} s)";
		/// <summary>
		/// SqlExecutor reports this as a warning when a statement ends because of Cancel.
		/// </summary>
		public static string ExecutionCancelled => "The execution was cancelled";
		public static string ContinueExecution => "Execute the script anyway?";
		public static string DefaultPlanItemDescription => "A step of the execution plan";
		public static string SessionManager => "Session Manager";
		public static string FindObjectForm_SearchStated => "Searching...";
		public static string SessionManagerKillSession => "Kill the selected session?";
		/// <summary>
		/// {0} is the user whose sessions would all be ended.
		/// </summary>
		public static string SessionManagerKillUser => "Kill all sessions of the user {0}?";
		public static string CreateNewUser => "New User";
		public static string CreateNewRole => "New Role";
		public static string CreateNewProfile => "New Profile";
		public static string DeleteObject => "Delete";
		/// <summary>
		/// {0} names the object to delete.
		/// </summary>
		public static string DeleteObjectQuestion => "Delete {0}?";
		public static string ApplyChanges => "Apply";
		public static string ShowScript => "Script";
		public static string RefreshSecurity => "Refresh";
		/// <summary>
		/// {0} names the running operation.
		/// </summary>
		public static string AbortQuestion => "{0} is running. Abort it?";
		public static string ConfirmFilesReplace => "Some of the files exist already. Replace them?";
		public static string DatabaseBackupFinished => "The schema export finished";
		public static string DatabaseBackupStarted => "The schema export started";
		public static string ErrorOptionsPage_Caption => "Errors Handling";
		public static string ErrorOptionsPage_Description => "Choose what an error ends in";
		public static string ProgressPage_Description => "The export runs";
		public static string SchemaExportCaption => "Schema Export";
		public static string ShemaExportGenerateScriptAs => "Generate Script As";
		public static string QuoteIdentifiers_Description => "Writes the names of the objects in double quotes";
		/// <summary>
		/// From here on, each DDL option has a caption (DdlOption_) and a description
		/// (DdlOptionDescription_) under the same suffix; keep the pairs together when adding an
		/// option.
		/// </summary>
		public static string DdlOption_ExcludeColumnDefaultValues => "Exclude column default values";
		public static string DdlOptionDescription_ExcludeColumnDefaultValues => "Leaves out the DEFAULT clauses of the columns";
		public static string DdlOption_FormatDDLText => "Format DDL text";
		public static string DdlOptionDescription_FormatDDLText => "Formats the text of the DDL statements";
		public static string DdlOption_GenerateComments => "Generate comments";
		public static string DdlOptionDescription_GenerateComments => "Writes comments that explain the script";
		public static string DdlOption_IncludeCascadeConstraints => "Include CASCADE CONSTRAINTS";
		public static string DdlOptionDescription_IncludeCascadeConstraints => "Writes CASCADE CONSTRAINTS in DROP TABLE";
		public static string DdlOption_IncludeColumnNames => "Include column names";
		public static string DdlOptionDescription_IncludeColumnNames => "Writes the column names in INSERT statements";
		public static string DdlOption_IncludeComments => "Include comments";
		public static string DdlOptionDescription_IncludeComments => "Writes the COMMENT ON statements of tables and columns";
		public static string DdlOption_IncludeConstraints => "Include constraints";
		public static string DdlOptionDescription_IncludeConstraints => "Writes the constraints of the tables";
		public static string DdlOption_IncludeIndexes => "Include indexes";
		public static string DdlOptionDescription_IncludeIndexes => "Writes the indexes of the tables";
		public static string DdlOption_IncludePartitionClause => "Include the partition clause";
		public static string DdlOptionDescription_IncludePartitionClause => "Writes the partitioning of tables and indexes";
		public static string DdlOption_IncludePermissions => "Include permissions";
		public static string DdlOptionDescription_IncludePermissions => "Writes the GRANT statements of the objects";
		public static string DdlOption_IncludePurge => "Include PURGE";
		public static string DdlOptionDescription_IncludePurge => "Writes PURGE in DROP TABLE";
		public static string DdlOption_ListIndividualHashPartitions => "List individual hash partitions";
		public static string DdlOptionDescription_ListIndividualHashPartitions => "Writes each hash partition instead of their count";
		public static string DdlOption_UseCreateOrReplace => "Use CREATE OR REPLACE";
		public static string DdlOptionDescription_UseCreateOrReplace => "Writes CREATE OR REPLACE instead of DROP and CREATE where the object allows it";
		public static string DdlOption_UseSchemaNamePrefix => "Use the schema name prefix";
		public static string DdlOptionDescription_UseSchemaNamePrefix => "Names the objects with their schema";
	}

	/// <summary>
	/// Texts of the console's commands.
	/// </summary>
	public static class ConsoleSR
	{
		public static string ErrorCodesServerConnectionFail => "The connection to the server failed";
		public static string ErrorCodesResourceUnavailable => "A file is not available";
		public static string ErrorCodesProjectFileCorrupted => "The project file is damaged";
		public static string ErrorCodesNoObjectToPerformOperation => "There is no object to work on";
	}
}

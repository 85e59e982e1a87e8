namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of script execution and the console's execute commands.
	/// </summary>
	public static class SR
	{
		public static string UserAbort => "Aborted by the user";
		public static string CommandLineEditorCaption => "Save as Command Line";
		public static string CommandLineEditorSave => "Save...";
		public static string CommandLineEditorCopy => "Copy";
		public static string CommandLineFileFilter => "Command files (*.cmd;*.bat;*.sh)|*.cmd;*.bat;*.sh|All files (*.*)|*.*";
		public static string CommandLineExecuteArgument => "Executes a script file on a connection";
		public static string CommandLineOptionConnection => "The connection string";
		public static string CommandLineOptionErrorMode => "What an error ends in: ignore (go on), skip (leave the object out) or stop (the default)";
		public static string CommandLineOptionInputFile => "The script file to execute";
		public static string CommandLineOptionDatabase => "The database the script runs in";
		public static string CommandLineOptionEncoding => "The encoding of the script file (e.g. utf-8)";
		public static string ExecutingScriptPassword => "The password of the zip archive";
		public static string WarningExecuteToDatabase => "The script runs in the database {0}: its unqualified names refer to it";
		public static string ExecuteProgressText => "Executing the script...";
		public static string ExecuteDatabaseProgressText => "Executing the script in the database {0}...";
		public static string ExecuteCompletedText => "The script was executed successfully";
		public static string ExecuteFailedText => "The script was executed with errors";
		public static string RestoreFinishPage_RestoreSuccessMsg => "The import completed successfully";
		public static string RestoreFinishPage_RestoreFailMsg => "The import failed";
		public static string RowsAffected => "{0} row(s) affected ({1:F3} s)";
		public static string RowsFetched => "{0} row(s) fetched ({1:F3} s)";
		public static string ExecutionCancelled => "The execution was cancelled";
		public static string ContinueExecution => "Execute the script anyway?";
		public static string DefaultPlanItemDescription => "A step of the execution plan";
		public static string SessionManager => "Session Manager";
		public static string FindObjectForm_SearchStated => "Searching...";
		public static string SessionManagerKillSession => "Kill the selected session?";
		public static string SessionManagerKillUser => "Kill all sessions of the user {0}?";
		public static string CreateNewUser => "New User";
		public static string CreateNewRole => "New Role";
		public static string CreateNewProfile => "New Profile";
		public static string DeleteObject => "Delete";
		public static string DeleteObjectQuestion => "Delete {0}?";
		public static string ApplyChanges => "Apply";
		public static string ShowScript => "Script";
		public static string RefreshSecurity => "Refresh";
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

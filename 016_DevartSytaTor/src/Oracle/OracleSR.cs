namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Oracle texts of the console's execute and schema import commands.
	/// </summary>
	public static class OracleSR
	{
		public static string WarningExecuteToSchema => "The script runs in the schema {0}: its unqualified names refer to it";
		public static string ExecuteDatabaseProgressText => "Executing the script in the schema {0}...";
		public static string CommandLineOptionDatabaseKey => "The schema the script runs in";
		public static string CommandLineRestoreArgument => "Imports a schema from a script file made by schema export";
		public static string CommandLineOptionInputFileRestore => "The schema's script file to import";
		public static string CommandLineOptionRestoreDatabase => "The schema to import into";
		public static string RestoreUnknownDatabaseProgressText => "Importing the schema...";
		public static string RestoreProgressMessage => "Importing the schema {0}...";
		public static string CommandLineRestoreMoniker => "Schema Import";
	}
}

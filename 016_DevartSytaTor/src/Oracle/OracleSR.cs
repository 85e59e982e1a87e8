namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Oracle texts of the console's execute and schema import commands and of the Session Manager.
	/// </summary>
	public static class OracleSR
	{
		public static string SqlProfilerComparePropertiesHeader => "Properties of the runs";
		public static string WarningExecuteToSchema => "The script runs in the schema {0}: its unqualified names refer to it";
		public static string ExecuteDatabaseProgressText => "Executing the script in the schema {0}...";
		public static string CommandLineOptionDatabaseKey => "The schema the script runs in";
		public static string CommandLineRestoreArgument => "Imports a schema from a script file made by schema export";
		public static string CommandLineOptionInputFileRestore => "The schema's script file to import";
		public static string CommandLineOptionRestoreDatabase => "The schema to import into";
		public static string RestoreUnknownDatabaseProgressText => "Importing the schema...";
		public static string RestoreProgressMessage => "Importing the schema {0}...";
		public static string CommandLineRestoreMoniker => "Schema Import";
		public static string InstanceName => "Instance";
		public static string Schemas => "Schemas";
		public static string UserName => "User Name";
		public static string Sid => "SID";
		public static string Serial => "Serial#";
		public static string OSUser => "OS User";
		public static string Machine => "Machine";
		public static string SchemaName => "Schema";
		public static string SqlAddress => "SQL Address";
		public static string SqlHashValue => "SQL Hash Value";
		public static string LogonTime => "Logon Time";
		public static string Name => "Name";
		public static string ClassName => "Class";
		public static string NoPrivilegesToManageSesessions => "You have no privileges to view the sessions (V$SESSION and the other V$ views)";
		public static string SessionManagerDisconnectSession => "Disconnect the selected session after its current transaction?";
		public static string SessionManagerTraceEnable => "Enable SQL trace for the selected session?";
		public static string SessionManagerTraceDisable => "Disable SQL trace for the selected session?";
		public static string SecurityEditorRoleTitle => "Roles";
		public static string SecurityEditorSystemPrivilegesTitle => "System Privileges";
		public static string SecurityEditorObjectPrivilegesTitle => "Object Privileges";
		public static string SecurityEditorQuotaTitle => "Quotas";
		public static string SecurityEditorPasswordTitle => "Password";
		public static string RoleCreated => "The role {0} was created";
		public static string RoleAltered => "The role {0} was altered";
		public static string ProfileCreated => "The profile {0} was created";
		public static string ProfileAltered => "The profile {0} was altered";
		public static string Authentication_Database => "Database";
		public static string Authentication_External => "External";
		public static string Authentication_Global => "Global";
		public static string Authentication_NotIdentified => "Not Identified";
		public static string QuotaUnlimites => "Unlimited";
		public static string QuotaNone => "None";
		public static string QuotaValue => "Value";
		public static string RoleDetails => "Role Details";
		public static string ProfileDetails => "Profile Details";
		public static string SummaryForUsers => "Summary for Users";
		public static string SummaryForRoles => "Summary for Roles";
		public static string SummaryForProfiles => "Summary for Profiles";
		public static string SelectedRoles => "Selected Roles";
		public static string SelectedProfiles => "Selected Profiles";
	}
}

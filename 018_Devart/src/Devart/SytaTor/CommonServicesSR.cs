/*
 * Holds the fixed English texts of the session manager, the search window and the DDL options
 * page, and the help topic keys of the tool windows. The texts are read-only properties that
 * return literals, so every read gives the same wording. Those with {0} and {1} are composite
 * format templates that the caller fills, as with string.Format.
 */
namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of the Session Manager, the Search window and the Generate DDL options.
	/// </summary>
	public static class CommonServicesSR
	{
		public static string ContextSessionManager => "Session Manager";
		public static string SessionManagerDescription => "Shows the sessions of the server and kills them";
		public static string Refresh => "Refresh";
		public static string KillSession => "Kill Session";
		public static string KillUser => "Kill User";
		public static string FullInformation => "Full Information";
		public static string SqlSearchCaption => "Search";
		public static string SqlSearchColumnSchema => "Schema";
		/// <summary>
		/// Takes two arguments joined by a dot: formatting with "A" and "B" gives "Looking at
		/// A.B...".
		/// </summary>
		public static string SqlSearchLooking => "Looking at {0}.{1}...";
		public static string SqlSearchFound => "Found {0}.{1}";
		public static string SqlSearchLine => "Line {0}: {1}";
		public static string SqlSearchFind => "Find";
		public static string SqlSearchStop => "Stop";
		public static string SqlSearchMatchCase => "Match case";
		public static string SqlSearchByName => "Object names";
		public static string SqlSearchFullText => "Source text";
		public static string SqlSearchData => "Data";
		/// <summary>
		/// With 3 this reads "3 found".
		/// </summary>
		public static string SqlSearchFinished => "{0} found";
		public static string OptionsForm_GenerateDdl => "Generate DDL";
	}

	/// <summary>
	/// The help topics of the tool windows.
	/// </summary>
	public static class HelpKeywords
	{
		/// <summary>
		/// Unlike the texts above, these are constants, so their values are copied into calling
		/// code at build time. A changed value reaches those callers only after they are rebuilt.
		/// Each value is spelled the same as its field name.
		/// </summary>
		public const string SessionManager = "SessionManager";
		public const string AssignPlanTable = "AssignPlanTable";
		public const string SecurityManager = "SecurityManager";
		public const string EventMonitor = "EventMonitor";
		public const string ExportAdditionalQuery = "ExportAdditionalQuery";
		public const string ExportExpFinish = "ExportExpFinish";
		public const string ExportExpOptions = "ExportExpOptions";
		public const string ExportExpProcess = "ExportExpProcess";
		public const string ExportExpStart = "ExportExpStart";
		public const string ExportExpTable = "ExportExpTable";
		public const string ExportExpTablespaces = "ExportExpTablespaces";
		public const string ExportExpUseFile = "ExportExpUseFile";
		public const string ExportExpUsers = "ExportExpUsers";
		public const string ExportImpFinish = "ExportImpFinish";
		public const string ExportImpFull = "ExportImpFull";
		public const string ExportImpOptions = "ExportImpOptions";
		public const string ExportImpProcess = "ExportImpProcess";
		public const string ExportImpStart = "ExportImpStart";
		public const string ExportImpTable = "ExportImpTable";
		public const string ExportImpTableSelect = "ExportImpTableSelect";
		public const string ExportImpTablespaces = "ExportImpTablespaces";
		public const string ExportImpUseFile = "ExportImpUseFile";
		public const string ExportImpUser = "ExportImpUser";
		public const string ExportImpUsers = "ExportImpUsers";
		public const string SchemaExportConnectionPage = "SchemaExportConnectionPage";
		public const string SchemaExportErrorsPage = "SchemaExportErrorsPage";
		public const string SchemaExportFinishPage = "SchemaExportFinishPage";
		public const string SchemaExportObjectsPage = "SchemaExportObjectsPage";
		public const string SchemaExportOptionsPage = "SchemaExportOptionsPage";
		public const string SchemaExportProgressPage = "SchemaExportProgressPage";
	}
}

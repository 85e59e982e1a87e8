namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of the Session Manager and the Search window.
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
		public static string SqlSearchLooking => "Looking at {0}.{1}...";
		public static string SqlSearchFound => "Found {0}.{1}";
		public static string SqlSearchLine => "Line {0}: {1}";
		public static string SqlSearchFind => "Find";
		public static string SqlSearchStop => "Stop";
		public static string SqlSearchMatchCase => "Match case";
		public static string SqlSearchByName => "Object names";
		public static string SqlSearchFullText => "Source text";
		public static string SqlSearchData => "Data";
		public static string SqlSearchFinished => "{0} found";
	}

	/// <summary>
	/// The help topics of the tool windows.
	/// </summary>
	public static class HelpKeywords
	{
		public const string SessionManager = "SessionManager";
		public const string AssignPlanTable = "AssignPlanTable";
		public const string SecurityManager = "SecurityManager";
	}
}

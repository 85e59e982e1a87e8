namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of the Session Manager.
	/// </summary>
	public static class CommonServicesSR
	{
		public static string ContextSessionManager => "Session Manager";
		public static string SessionManagerDescription => "Shows the sessions of the server and kills them";
		public static string Refresh => "Refresh";
		public static string KillSession => "Kill Session";
		public static string KillUser => "Kill User";
		public static string FullInformation => "Full Information";
	}

	/// <summary>
	/// The help topics of the tool windows.
	/// </summary>
	public static class HelpKeywords
	{
		public const string SessionManager = "SessionManager";
	}
}

/*
 * Supplies the Oracle session manager's button, menu item and tab captions and hints as read-only
 * properties that return fixed English text, one entry per control and property.
 */
namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Texts of the Oracle Session Manager's designer.
	/// </summary>
	public static class OracleSessionManagerRes
	{
		/// <summary>
		/// The button and the menu item, caption and hint alike, read the same words here, so a new
		/// wording has to be made in all four entries to keep them alike. The same holds for both
		/// trace groups below.
		/// </summary>
		public static string OracleSessionManager_btDisconnectSession_Caption => "Disconnect Session";
		public static string OracleSessionManager_btDisconnectSession_Hint => "Disconnect Session";
		public static string OracleSessionManager_miDisconnectSession_Caption => "Disconnect Session";
		public static string OracleSessionManager_miDisconnectSession_Hint => "Disconnect Session";
		public static string OracleSessionManager_btTraceEnable_Caption => "Enable SQL Trace";
		public static string OracleSessionManager_btTraceEnable_Hint => "Enable SQL Trace";
		public static string OracleSessionManager_miTraceEnable_Caption => "Enable SQL Trace";
		public static string OracleSessionManager_miTraceEnable_Hint => "Enable SQL Trace";
		public static string OracleSessionManager_btTraceDisable_Caption => "Disable SQL Trace";
		public static string OracleSessionManager_btTraceDisable_Hint => "Disable SQL Trace";
		public static string OracleSessionManager_miTraceDisable_Caption => "Disable SQL Trace";
		public static string OracleSessionManager_miTraceDisable_Hint => "Disable SQL Trace";
		public static string OracleSessionManager_tpCursors_Text => "Cursors";
		public static string OracleSessionManager_tpStatistics_Text => "Statistics";
	}
}

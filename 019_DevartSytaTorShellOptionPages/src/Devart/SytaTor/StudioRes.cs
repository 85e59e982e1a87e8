/*
 * Supplies the labels and check box captions of the general environment options page as read-only
 * properties returning fixed English text. An ampersand marks the following letter as the Windows
 * Forms access key; it is not shown, and the letter appears underlined.
 */
namespace Devart.SytaTor {
	/// <summary>
	/// Texts of the studio's forms: those that the designer code shows.
	/// </summary>
	public static class StudioRes {
		/// <summary>
		/// Here "&amp;items" makes i the access key, so pressing Alt with it moves focus from the
		/// label to the next control in tab order.
		/// </summary>
		public static string AppEnvGeneralOptions_lbMenuItems_Text => "&items in window menu";
		public static string AppEnvGeneralOptions_lbRecentlyUsed_Text => "items in &recently used list";
		/// <summary>
		/// Both Display labels share one word yet keep separate entries, so either can change
		/// alone.
		/// </summary>
		public static string AppEnvGeneralOptions_lbDisplayWindows_Text => "Display";
		public static string AppEnvGeneralOptions_lbDisplayRecent_Text => "Display";
		public static string AppEnvGeneralOptions_lbStart_Text => "At start&up:";
		public static string AppEnvGeneralOptions_lbSettingsPan_Text => "Visual Settings";
		public static string AppEnvGeneralOptions_lbEnvironmetSettingsLine_Text => "Environment Settings";
		public static string AppEnvGeneralOptions_lbSkin_Text => "&Skin:";
		public static string AppEnvGeneralOptions_chkMainFormSkin_Properties_Caption => "Enable &forms skin";
		public static string AppEnvGeneralOptions_chkCheckUpdatesOnStartup_Properties_Caption => "&Check for updates at startup once a week";
		public static string AppEnvGeneralOptions_chkShowSplash_Properties_Caption => "Show s&plash screen on startup";
		public static string AppEnvGeneralOptions_chkShowStatusBar_Properties_Caption => "Show status &bar";
		public static string AppEnvGeneralOptions_chkSendStatistics_Properties_Caption => "&Allow sending anonymous usage statistics. It helps us improve the product";
		public static string AppEnvGeneralOptions_chkEnableMenuAnimation_Properties_Caption => "Enable &menu animation";
		public static string AppEnvGeneralOptions_chkReadUncommitted_Properties_Caption => "Allow uncommitted objects &discovery (experimental)";
	}
}

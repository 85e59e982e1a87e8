/*
 * Supplies the studio's validation message and the start-up choices as read-only properties
 * returning fixed English text.
 */
namespace Devart.SytaTor {
	/// <summary>
	/// Texts of the studio's messages and choices.
	/// </summary>
	public static class StudioSR {
		/// <summary>
		/// The range 1 to 24 is written into the wording itself, so a change to the accepted MRU
		/// range has to be made here as well.
		/// </summary>
		public static string InvalidMruCount => "Invalid MRU count: enter a number from 1 to 24.";
		public static string StartPageShowStartPage => "Show start page";
		public static string StartPageLoadLastProject => "Load last project";
		public static string StartPageShowDataComparisonWizard => "Show data comparison wizard";
		public static string StartPageShowSchemaComparisonWizard => "Show schema comparison wizard";
		public static string StartPageCreateQuery => "Create new query";
		public static string StartPageCreateSql => "Create new SQL";
		public static string StartPageShowEmpty => "Show empty environment";
	}
}

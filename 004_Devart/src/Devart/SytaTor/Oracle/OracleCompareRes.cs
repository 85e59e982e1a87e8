/*
 * Holds fixed English captions for the Oracle comparison's forms and editors, each a getter
 * returning a constant string. A name pairs the owning form or control with the element and
 * property it labels, as NewOracleDirectoryForm_btOK_Text for the Text of that form's OK button,
 * with "this" standing for the form's own caption.
 */
namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// The texts of Oracle's comparison forms and editors (the designers' captions).
	/// </summary>
	public static class OracleCompareRes
	{
		/// <summary>
		/// Caption of the schema mapping entry in the command line settings editor.
		/// </summary>
		public static string ComparisonCommandLineSettingsEditor_SchemasMapping => "Schemas mapping";
		public static string NewOracleDirectoryForm_btCancel_Text => "Cancel";
		public static string NewOracleDirectoryForm_btOK_Text => "OK";
		public static string NewOracleDirectoryForm_lbAlias_Text => "Alias:";
		public static string NewOracleDirectoryForm_lbDirectory_Text => "Directory:";
		public static string NewOracleDirectoryForm_this_Text => "New Oracle Directory";
		/// <summary>
		/// Caption of the button that browses for the shared path.
		/// </summary>
		public static string OracleAliasAndPathForm_btBrowseSharedPath_Text => "...";
		public static string OracleAliasAndPathForm_btCancel_Text => "Cancel";
		public static string OracleAliasAndPathForm_btNewDirectoryAlias_Text => "New...";
		public static string OracleAliasAndPathForm_btOK_Text => "OK";
		public static string OracleAliasAndPathForm_lbDirectoryAlias_Text => "Directory alias:";
		public static string OracleAliasAndPathForm_lbSharedPath_Text => "Shared path:";
		public static string OracleAliasAndPathForm_this_Text => "Oracle Directory";
		/// <summary>
		/// Caption of the check box that asks for the comparison to be refreshed once
		/// synchronization ends.
		/// </summary>
		public static string OracleSchemaSynchronizationOutputPage_chkRefreshAfter_Text => "Refresh the comparison after the synchronization";
		public static string SchemaMappingControl_btRefresh_Text => "Refresh";
		public static string SchemaMappingControl_btReset_Text => "Reset";
		public static string SchemaMappingControl_chkHideSystemSchemas_Properties_Caption => "Hide system schemas";
		public static string SchemaMappingControl_gbGroupBox_Text => "Schemas mapping";
		public static string SchemaMappingForm_btCancel_Text => "Cancel";
		public static string SchemaMappingForm_btOk_Text => "OK";
		public static string SchemaMappingForm_this_Text => "Schema Mapping";
	}
}

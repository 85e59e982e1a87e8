/*
 * Holds fixed English texts of the compile manager, each a getter returning a constant.
 * CompileManagerControl uses the toolbar, check box and tab texts, and the Column names read as
 * grid headers.
 */
namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Texts of the compile manager (Find Invalid Objects).
	/// </summary>
	public static class OracleCompileManagerSR
	{
		public static string ColumnChecked => "Compile";
		public static string ColumnType => "Type";
		public static string ColumnName => "Name";
		public static string ColumnOwner => "Owner";
		public static string ColumnCompiled => "Status";
		public static string ColumnResult => "Result";
		public static string CompileInvalidObjectsDescription => "Finds the invalid objects of a schema and compiles them";
		public static string SelectObjectTypes => "Select object types";
		public static string ObjectTypes => "Object types:";
		public static string Refresh => "Refresh";
		public static string Compile => "Compile";
		/// <summary>
		/// The Generate Script and Copy Script captions sit on the buttons that call the view
		/// model's OpenInEditor and CopyToClipboard.
		/// </summary>
		public static string OpenInEditor => "Generate Script";
		public static string CopyToClipboard => "Copy Script";
		public static string Export => "Export to CSV";
		public static string CheckAll => "Check all";
		public static string InvalidObjects => "Invalid objects";
		public static string ValidObjects => "Valid objects";
	}

	/// <summary>
	/// Texts of the compile manager's designer forms.
	/// </summary>
	public static class OracleCompileManagerRes
	{
		/// <summary>
		/// The ampersand marks the following letter as the check box's keyboard access key.
		/// </summary>
		public static string CompileObjectTypesPopupControl_chkAllObjects_Properties_Caption => "Select &all";
	}
}

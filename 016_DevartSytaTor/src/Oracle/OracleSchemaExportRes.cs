/*
 * Fixed English texts for the three Oracle-only export options, looked up by member name from the
 * StringResource and FullDescription attributes of OracleSchemaExportOptionGroup.
 */
namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Texts of the Oracle schema export's options.
	/// </summary>
	internal static class OracleSchemaExportRes
	{
		/// <summary>
		/// Renaming a member here breaks that lookup, because the attributes give the name as a
		/// string.
		/// </summary>
		public static string DdlOption_IncludeConnectCommand => "Include CONNECT";
		public static string DdlOptionDescription_IncludeConnectCommand => "Writes a CONNECT to the exported connection at the start of the script";
		public static string DdlOption_WritePasswordForConnectCommand => "Write the password in CONNECT";
		public static string DdlOptionDescription_WritePasswordForConnectCommand => "Writes the connection's password in the CONNECT statement";
		public static string DdlOption_DisableConstraints => "Disable foreign keys during data load";
		public static string DdlOptionDescription_DisableConstraints => "Disables the foreign keys of a table before its rows are inserted and enables them after";
	}
}

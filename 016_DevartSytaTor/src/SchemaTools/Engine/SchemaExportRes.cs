/*
 * Holds the fixed message texts and script comment texts of the schema export. The ones with {0}
 * and {1} are composite formats for string.Format, so each needs an argument for every placeholder
 * or string.Format throws FormatException.
 */
namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Texts of the schema export and of Generate Script As.
	/// </summary>
	internal static class SchemaExportRes
	{
		/// <summary>
		/// SimpleOptionGroup formats this with the missing name; for example, "Foo" gives "There is
		/// no option Foo".
		/// </summary>
		public static string NoSuchOption => "There is no option {0}";
		public static string SchemaNotFound => "The server has no schema {0}";
		public static string DescribingGroup => "Reading {0} objects of {1}";
		public static string WritingObject => "Writing {0} {1}";
		public static string WritingData => "Writing the data of {0}";
		public static string ObjectSkipped => "{0} was left out: {1}";
		/// <summary>
		/// These start with "--", the SQL line-comment mark, so they stay comments inside a written
		/// script.
		/// </summary>
		public static string CommentCreate => "-- Create {0} {1}";
		public static string CommentForeignKeys => "-- Foreign keys";
		public static string CommentData => "-- Data of {0}";
		public static string CommentPermissions => "-- Permissions";
		public static string DdlOption_IncludeDMLTriggers => "Include DML triggers";
		public static string DdlOptionDescription_IncludeDMLTriggers => "Scripts a table with the DML triggers on it";
	}
}

/*
 * Holds the fixed English texts of database read and input errors as static properties.
 */
namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of errors met reading a database.
	/// </summary>
	public static class DbErrorsRes
	{
		public static string UnableToExtractColumns => "The columns could not be read.";
		public static string InvalidQueryText => "The query text is not valid.";
		public static string ErrorNoUserPassword => "The password is empty: enter a password.";
		public static string ErrorPasswordsDiffer => "The password and its confirmation differ.";
		public static string EmptyObjectName => "The name is empty.";
		public static string InvalidObjectName => "The name {0} is not valid.";
		/// <summary>
		/// {0} and {1} are string.Format slots, filled in that order.
		/// </summary>
		public static string InvalidConnectionString => "The connection string {0} is not valid: {1}";
		public static string Comparison_SelectDatabases => "Choose the source and the target.";
	}
}

namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of errors met reading a database.
	/// </summary>
	public static class DbErrorsRes
	{
		public static string UnableToExtractColumns => "The columns could not be read.";
		public static string InvalidQueryText => "The query text is not valid.";
	}
}

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// The slots of the Oracle models' long texts in the text cache.
	/// </summary>
	public static class OracleDbObjectExtendedProperties
	{
		/// <summary>
		/// The source: stored code's text, a view's query.
		/// </summary>
		public const int SchemaSource = 5;
	}
}

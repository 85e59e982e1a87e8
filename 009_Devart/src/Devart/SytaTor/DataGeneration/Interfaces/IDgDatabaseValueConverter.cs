namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// Converts generated values to the provider's values of a column type and back.
	/// </summary>
	public interface IDgDatabaseValueConverter
	{
		/// <summary>
		/// The provider's value of a generated one (OracleNumber for a decimal, and so on).
		/// </summary>
		bool ConvertToProdiderType(DgColumnType columnType, object value, out object result);

		/// <summary>
		/// A value (from the provider or typed) as the generators' value of the column type.
		/// </summary>
		bool Convert(DgColumnType columnType, object value, out object result);
	}
}

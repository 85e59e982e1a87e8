namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// A decimal made a value of an Oracle number column.
	/// </summary>
	internal static class OracleNumberConverter
	{
		/// <summary>
		/// A BINARY_FLOAT's float, a BINARY_DOUBLE's double; for NUMBER and FLOAT the decimal cut to
		/// the column's scale and kept within its precision.
		/// </summary>
		public static object ConvertDecimal(decimal value, DgColumnType columnType)
		{
			switch (columnType.Name)
			{
				case "BINARY_FLOAT":
					return (float)value;
				case "BINARY_DOUBLE":
					return (double)value;
				default:
					return Db2Utils.CorrectDecimalValueByPrecisionAndScale(value, columnType);
			}
		}
	}
}

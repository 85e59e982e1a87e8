namespace Devart.SytaTor.DataGeneration.TransformHelper.Oracle
{
	/// <summary>
	/// The decimal precision and scale of an Oracle column type (OracleDecimalTransformHelper).
	/// </summary>
	internal static class TransformHelper
	{
		public static void GetPrecisionAndScale(DgColumnType columnType, out int precision, out int scale)
		{
			DataGeneration.Oracle.OracleDecimalTransformHelper.GetPrecisionScale(columnType, out precision, out scale);
		}
	}
}

using System;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// Oracle's formats of values in the editors.
	/// </summary>
	internal static class OracleProvider
	{
		/// <summary>
		/// The edit and display mask of a number type: its whole digits and, for a positive scale,
		/// that many digits after the point. NUMBER(5,2) gives "##0.00", NUMBER(3) "##0".
		/// </summary>
		public static string GetMask(DgColumnType columnType)
		{
			OracleDecimalTransformHelper.GetPrecisionScale(columnType, out int precision, out int scale);
			string digits = new string('#', Math.Max(precision - Math.Max(scale, 0) - 1, 0)) + "0";
			return scale > 0 ? digits + "." + new string('0', scale) : digits;
		}
	}
}

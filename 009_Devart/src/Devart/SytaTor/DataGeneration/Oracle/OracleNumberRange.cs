using System;
using Devart.SytaTor.DataGeneration;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The values a NUMBER (FLOAT, INTEGER, DECIMAL) column holds: its range and the steps between
	/// its values, from its precision and scale as Oracle reads them (a negative scale rounds to
	/// tens, hundreds, …; a scale above the precision leaves only small fractions).
	/// </summary>
	internal static class OracleNumberRange
	{
		/// <summary>
		/// The smallest and largest values of the type: NUMBER(5,2) gives ±999.99, NUMBER(3,-2)
		/// ±99900, NUMBER(2,4) ±0.0099; a NUMBER without precision and INTEGER take 38 digits (as many
		/// as a decimal holds), a FLOAT its binary precision in decimal digits.
		/// </summary>
		public static void GetRange(DgColumnType columnType, out decimal min, out decimal max)
		{
			GetPrecisionScale(columnType, out int precision, out int scale);
			max = MathHelper.GetMaxDecimal(precision, scale);
			min = MathHelper.GetMinDecimal(false, precision, scale);
		}

		/// <summary>
		/// The step of value made to fit the type: a multiple of the type's smallest step (10^-s,
		/// which is 100 for a scale of -2), and no more than the type's largest value.
		/// </summary>
		public static decimal FitStep(int value, DgColumnType columnType)
		{
			GetPrecisionScale(columnType, out int precision, out int scale);
			decimal step = scale >= 0 ? 1 / MathHelper.Pow10(Math.Min(scale, 28)) : MathHelper.Pow10(-scale);
			decimal result = Math.Max(Math.Round(value / step) * step, step);
			return result > MathHelper.GetMaxDecimal(precision, scale) ? step : result;
		}

		private static void GetPrecisionScale(DgColumnType columnType, out int precision, out int scale)
		{
			// A FLOAT's precision is binary: FLOAT(126) holds 38 decimal digits.
			precision = columnType.Name == "FLOAT"
				? (int)Math.Ceiling((columnType.Precision ?? 126) * 0.30103)
				: columnType.Precision ?? 38;
			scale = columnType.Name == "FLOAT" ? 0 : columnType.Scale ?? 0;
		}
	}
}

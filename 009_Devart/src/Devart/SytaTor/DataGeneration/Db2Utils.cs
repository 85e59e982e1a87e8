using System;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Fits numbers to a column's precision and scale: digits past the scale are cut off and the
	/// value is kept within the largest number of the precision.
	/// </summary>
	public static class Db2Utils
	{
		public static decimal CorrectDecimalValueByPrecisionAndScale(decimal value, IPrecisionScaleOptions options)
		{
			return Correct(value, options.Precision, options.Scale);
		}

		/// <summary>
		/// A type without a precision (NUMBER, NUMBER(*,s)) takes 28 digits; one without a scale
		/// leaves the fraction as it is.
		/// </summary>
		public static decimal CorrectDecimalValueByPrecisionAndScale(decimal value, DgColumnType columnType)
		{
			if (columnType == null)
			{
				return value;
			}
			if (!columnType.Scale.HasValue)
			{
				decimal limit = MathHelper.GetMaxDecimal(columnType.Precision ?? 28, 0);
				return Math.Max(-limit, Math.Min(limit, value));
			}
			return Correct(value, columnType.Precision ?? 28, columnType.Scale.Value);
		}

		private static decimal Correct(decimal value, int precision, int scale)
		{
			if (scale >= 0)
			{
				decimal factor = MathHelper.Pow10(Math.Min(scale, 28));
				// Within the precision, value * factor stays inside the decimal's range; beyond it
				// the value is cut to the limit below anyway.
				if (Math.Abs(value) < decimal.MaxValue / factor)
				{
					value = Math.Truncate(value * factor) / factor;
				}
			}
			else
			{
				decimal factor = MathHelper.Pow10(-scale);
				value = Math.Truncate(value / factor) * factor;
			}
			decimal max = MathHelper.GetMaxDecimal(precision, scale);
			return Math.Max(-max, Math.Min(max, value));
		}
	}
}

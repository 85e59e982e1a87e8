using System;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The limits of numbers of a precision and scale, and the digits of a time's fraction.
	/// Precisions above 28 digits are taken as 28, the most a decimal holds.
	/// </summary>
	public static class MathHelper
	{
		private const int MaxDecimalDigits = 28;

		/// <summary>
		/// The largest number of the precision's digits, scale of them after the point: 999.99 for
		/// (5, 2), 99900 for (3, -2); 0 for no digits.
		/// </summary>
		public static decimal GetMaxDecimal(int precision, int scale)
		{
			if (precision <= 0)
			{
				return 0;
			}
			precision = Math.Min(precision, MaxDecimalDigits);
			decimal max = Pow10(precision) - 1;
			if (scale > 0)
			{
				return max / Pow10(Math.Min(scale, MaxDecimalDigits));
			}
			if (scale < 0)
			{
				return precision - scale > MaxDecimalDigits ? Pow10(MaxDecimalDigits) - 1 : max * Pow10(-scale);
			}
			return max;
		}

		/// <summary>
		/// The smallest number of the precision and scale: 0 when unsigned, the largest negated
		/// otherwise.
		/// </summary>
		public static decimal GetMinDecimal(bool unsigned, int precision, int scale)
		{
			return unsigned ? 0 : -GetMaxDecimal(precision, scale);
		}

		/// <summary>
		/// The digits of the interval's part under a second: 3 for 0.125 s, 0 for none.
		/// </summary>
		public static int GetPrecisionAfterFloatPoint(TimeSpan value)
		{
			return GetFractionDigits(Math.Abs(value.Ticks % TimeSpan.TicksPerSecond));
		}

		public static int GetPrecisionAfterFloatPoint(DateTime value)
		{
			return GetFractionDigits(value.Ticks % TimeSpan.TicksPerSecond);
		}

		internal static decimal Pow10(int power)
		{
			decimal result = 1;
			for (int i = 0; i < power; i++)
			{
				result *= 10;
			}
			return result;
		}

		private static int GetFractionDigits(long fractionTicks)
		{
			if (fractionTicks == 0)
			{
				return 0;
			}
			// A second has 10^7 ticks, so a fraction has at most 7 digits.
			int digits = 7;
			while (fractionTicks % 10 == 0)
			{
				fractionTicks /= 10;
				digits--;
			}
			return digits;
		}
	}
}

using System;
using System.Globalization;

namespace Devart.SytaTor.DataGeneration.Randomizers
{
	/// <summary>
	/// The random source of a generator. Next(int, int) excludes its upper bound, as System.Random
	/// does; Next&lt;T&gt; includes both bounds and draws whole numbers for the integral types and
	/// up to 28 random digits for decimals.
	/// </summary>
	public class Randomizer
	{
		private readonly System.Random random;

		public Randomizer()
		{
			random = new System.Random();
		}

		public Randomizer(int seed)
		{
			random = new System.Random(seed);
		}

		public int Next(int minValue, int maxValue)
		{
			return random.Next(minValue, maxValue);
		}

		public double NextDouble()
		{
			return random.NextDouble();
		}

		public void NextBytes(byte[] buffer)
		{
			random.NextBytes(buffer);
		}

		public T Next<T>(T minValue, T maxValue)
		{
			Type type = typeof(T);
			if (type == typeof(double) || type == typeof(float))
			{
				double min = Convert.ToDouble(minValue, CultureInfo.InvariantCulture);
				double max = Convert.ToDouble(maxValue, CultureInfo.InvariantCulture);
				double r = random.NextDouble();
				// Weighting the bounds instead of taking their difference keeps the widest ranges
				// finite.
				return (T)Convert.ChangeType(min * (1 - r) + max * r, type, CultureInfo.InvariantCulture);
			}
			decimal from = Convert.ToDecimal(minValue, CultureInfo.InvariantCulture);
			decimal to = Convert.ToDecimal(maxValue, CultureInfo.InvariantCulture);
			decimal result;
			if (type == typeof(decimal))
			{
				decimal r = NextDecimal();
				result = from * (1 - r) + to * r;
			}
			else
			{
				result = NextWhole(from, to);
			}
			return (T)Convert.ChangeType(result, type, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A whole number from min to max, both included.
		/// </summary>
		public decimal NextWhole(decimal minValue, decimal maxValue)
		{
			decimal result = minValue + Math.Floor(NextDecimal() * (maxValue - minValue + 1));
			return result > maxValue ? maxValue : result;
		}

		/// <summary>
		/// A decimal from 0 (included) to 1 (excluded) with 28 random digits.
		/// </summary>
		public decimal NextDecimal()
		{
			byte[] bytes = new byte[12];
			while (true)
			{
				random.NextBytes(bytes);
				// The high word is cut to 30 bits: 2^94 is over 10^28, so about half the draws are
				// below one.
				decimal value = new decimal(BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4), BitConverter.ToInt32(bytes, 8) & 0x3FFFFFFF, false, 28);
				if (value < 1)
				{
					return value;
				}
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;

namespace Devart.SytaTor.DataGeneration.Randomizers
{
	/// <summary>
	/// Draws whole numbers from min to max, each once. Values are drawn at random while less than
	/// half the range is used; after that the next free value from a random place is taken, so the
	/// last values of a small range come without long retries.
	/// </summary>
	public class UniqueRandom<T>
	{
		private readonly Randomizer random;
		private readonly decimal minValue;
		private readonly decimal maxValue;
		private readonly decimal count;
		private readonly HashSet<decimal> used = new HashSet<decimal>();

		public UniqueRandom(Randomizer random, T minValue, T maxValue)
		{
			this.random = random;
			this.minValue = Convert.ToDecimal(minValue, CultureInfo.InvariantCulture);
			this.maxValue = Convert.ToDecimal(maxValue, CultureInfo.InvariantCulture);
			count = this.maxValue - this.minValue + 1;
		}

		public bool CanGenerateNext => used.Count < count;

		public T Next()
		{
			if (!CanGenerateNext)
			{
				throw new InvalidOperationException(DataGenerationEngineSR.UniqueValuesExhausted);
			}
			decimal value = random.NextWhole(minValue, maxValue);
			if (used.Count * 2 >= count)
			{
				while (used.Contains(value))
				{
					value = value == maxValue ? minValue : value + 1;
				}
			}
			else
			{
				while (used.Contains(value))
				{
					value = random.NextWhole(minValue, maxValue);
				}
			}
			used.Add(value);
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}
}

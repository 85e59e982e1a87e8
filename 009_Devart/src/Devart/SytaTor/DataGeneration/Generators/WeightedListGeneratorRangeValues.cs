using System;
using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives values within the ranges of a weighted list: a range drawn by its weight, then a value
	/// from its minimum to its maximum (numbers, dates, intervals); decimals are fitted to the
	/// column's precision and scale.
	/// </summary>
	[DgInfo(Name = "GeneratorNameWeightedListRangeValues", Description = "GeneratorDescriptionWeightedListRangeValues", ResourceSource = typeof(GeneratorsSR))]
	public class WeightedListGeneratorRangeValues : WeightedListGenerator
	{
		public WeightedListGeneratorRangeValues(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			var range = NextValue() as WeightedListRangeItem;
			if (range == null)
			{
				return null;
			}
			object min = range.MinValue;
			object max = range.MaxValue;
			double share = Random.NextDouble();
			if (min is decimal)
			{
				return Db2Utils.CorrectDecimalValueByPrecisionAndScale(Random.Next((decimal)min, (decimal)max), (IPrecisionScaleOptions)options);
			}
			if (min is double || min is float)
			{
				return min is float ? (object)Random.Next((float)min, (float)max) : Random.Next((double)min, (double)max);
			}
			if (min is int || min is long || min is short)
			{
				return Convert.ChangeType(Random.Next(Convert.ToInt64(min), Convert.ToInt64(max)), min.GetType());
			}
			if (min is DateTime)
			{
				return (DateTime)min + Scale((DateTime)max - (DateTime)min, share);
			}
			if (min is DateTimeOffset)
			{
				return (DateTimeOffset)min + Scale((DateTimeOffset)max - (DateTimeOffset)min, share);
			}
			if (min is TimeSpan)
			{
				return (TimeSpan)min + Scale((TimeSpan)max - (TimeSpan)min, share);
			}
			if (min is YMInterval)
			{
				int from = Months((YMInterval)min);
				int months = from + (int)Math.Round((Months((YMInterval)max) - from) * share);
				return months < 0 ? new YMInterval(months / 12, -months % 12) : new YMInterval(months / 12, months % 12);
			}
			return share < 0.5 ? min : max;
		}

		/// <summary>
		/// The interval in months; a negative year makes its months negative too ("-2-5" is -29).
		/// </summary>
		private static int Months(YMInterval interval)
		{
			return interval.Year < 0 ? interval.Year * 12 - interval.Month : interval.Year * 12 + interval.Month;
		}

		private static TimeSpan Scale(TimeSpan span, double share)
		{
			return TimeSpan.FromTicks((long)(span.Ticks * share));
		}
	}
}

using System;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Dates and times (DateTime values) from date options. The range is from the minimum date and
	/// time (IDateOptions, ITimeOptions, with the fraction of ITimeFractionOptions in milliseconds)
	/// to the maximum. DateTimeRange says how random values are drawn: DateTime, anywhere in the
	/// range; CustomMinMaxValue, the date, the time and the fraction each within its own limits (or
	/// fixed at the minimum when it is not randomized); CustomOffset, the value of another column of
	/// the row plus a random offset. Sequential values go from the minimum by the increment.
	/// </summary>
	public class DateTimeGenerator : DataGenerator<object>
	{
		protected ITimeZoneOptions timeZoneOptions;
		protected IDateTimeRangeOptions dateTimeRangeOptions;
		protected IIncrementOptions incrementOptions;
		protected DateTime minDateTime;
		protected DateTime maxDateTime;
		private readonly IDateOptions dateOptions;
		private readonly ITimeOptions timeOptions;
		private readonly ITimeFractionOptions fractionOptions;
		private readonly IDateTimeOffsetOptions offsetOptions;

		public DateTimeGenerator(IGeneratorOptions options)
			: base(options)
		{
			timeZoneOptions = options as ITimeZoneOptions;
			dateTimeRangeOptions = options as IDateTimeRangeOptions;
			incrementOptions = options as IIncrementOptions;
			dateOptions = options as IDateOptions;
			timeOptions = options as ITimeOptions;
			fractionOptions = options as ITimeFractionOptions;
			offsetOptions = options as IDateTimeOffsetOptions;
			if (dateOptions != null)
			{
				minDateTime = dateOptions.MinDate.Date + (timeOptions?.MinTime ?? TimeSpan.Zero) + TimeSpan.FromMilliseconds(ToMilliseconds(fractionOptions?.MinFraction ?? 0));
				maxDateTime = dateOptions.MaxDate.Date + (timeOptions?.MaxTime ?? TimeSpan.Zero) + TimeSpan.FromMilliseconds(ToMilliseconds(fractionOptions?.MaxFraction ?? 0));
			}
			else
			{
				var minMax = options as IMinMaxValueOptions;
				minDateTime = ToDateTime(minMax?.MinValue) ?? DateTime.MinValue;
				maxDateTime = ToDateTime(minMax?.MaxValue) ?? DateTime.MaxValue;
			}
		}

		protected bool IsRandomizeFraction => fractionOptions != null && fractionOptions.IsRandomizeFraction;

		private DateTimeRangeType DateTimeRange => dateTimeRangeOptions?.DateTimeRange ?? DateTimeRangeType.DateTime;

		/// <summary>
		/// Random milliseconds from the options' minimum fraction to the maximum.
		/// </summary>
		protected int GetRandomizedFraction()
		{
			decimal min = Math.Ceiling(Math.Min(fractionOptions.MinFraction, fractionOptions.MaxFraction));
			decimal max = Math.Floor(Math.Max(fractionOptions.MinFraction, fractionOptions.MaxFraction));
			return ToMilliseconds(min > max ? min : Random.NextWhole(min, max));
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			if (DateTimeRange == DateTimeRangeType.CustomOffset && offsetOptions != null)
			{
				DateTime? from = null;
				object value;
				if (context?.Row != null && offsetOptions.OffsetFromColumn != null && context.Row.TryGetValue(offsetOptions.OffsetFromColumn, out value))
				{
					from = ToDateTime(value);
				}
				if (from.HasValue)
				{
					TimeSpan minOffset = new TimeSpan(offsetOptions.OffsetFromColumnMinDays, 0, 0, 0) + offsetOptions.OffsetFromColumnMinTime;
					TimeSpan maxOffset = new TimeSpan(offsetOptions.OffsetFromColumnMaxDays, 0, 0, 0) + offsetOptions.OffsetFromColumnMaxTime;
					// An offset past the range of dates stops at its end.
					long ticks = Math.Max(DateTime.MinValue.Ticks, Math.Min(DateTime.MaxValue.Ticks, from.Value.Ticks + RandomSeconds(minOffset, maxOffset).Ticks));
					return AddFraction(new DateTime(ticks - ticks % TimeSpan.TicksPerSecond));
				}
			}
			if (DateTimeRange == DateTimeRangeType.CustomMinMaxValue && dateOptions != null)
			{
				DateTime date = dateOptions.IsRandomizeDate
					? dateOptions.MinDate.Date.AddDays(Random.Next(0, Math.Max(0, (dateOptions.MaxDate.Date - dateOptions.MinDate.Date).Days) + 1))
					: dateOptions.MinDate.Date;
				TimeSpan time = timeOptions == null ? TimeSpan.Zero
					: timeOptions.IsRandomizeTime ? RandomSeconds(timeOptions.MinTime, timeOptions.MaxTime) : timeOptions.MinTime;
				return AddFraction(date + time);
			}
			return AddFraction(minDateTime + RandomSeconds(TimeSpan.Zero, maxDateTime - minDateTime));
		}

		protected override bool IsMinMaxEquivalent(out object value)
		{
			value = minDateTime;
			return DateTimeRange != DateTimeRangeType.CustomOffset && minDateTime == maxDateTime;
		}

		protected override object GetDefaultSequentialValue()
		{
			return minDateTime;
		}

		protected override object TryGenerateNextSequential()
		{
			DateTime next = Convert.ToDateTime(LastGeneratedValue) + (TimeSpan)incrementOptions.Increment;
			return IsRandomizeFraction && next <= maxDateTime ? AddFraction(next) : next;
		}

		protected override bool IsSequentialOverflowed(object newGeneratedValue)
		{
			return Convert.ToDateTime(newGeneratedValue) > maxDateTime;
		}

		/// <summary>
		/// A random span of whole seconds from min to max, both included.
		/// </summary>
		private TimeSpan RandomSeconds(TimeSpan min, TimeSpan max)
		{
			if (max < min)
			{
				TimeSpan swap = min;
				min = max;
				max = swap;
			}
			decimal seconds = Random.NextWhole(Math.Ceiling((decimal)min.Ticks / TimeSpan.TicksPerSecond), Math.Floor((decimal)max.Ticks / TimeSpan.TicksPerSecond));
			return new TimeSpan((long)seconds * TimeSpan.TicksPerSecond);
		}

		/// <summary>
		/// The value with a random fraction when it is randomized, as it is otherwise.
		/// </summary>
		private DateTime AddFraction(DateTime value)
		{
			if (!IsRandomizeFraction)
			{
				return value;
			}
			long ticks = value.Ticks - value.Ticks % TimeSpan.TicksPerSecond + GetRandomizedFraction() * TimeSpan.TicksPerMillisecond;
			return ticks > DateTime.MaxValue.Ticks ? value : new DateTime(ticks);
		}

		private static int ToMilliseconds(decimal fraction)
		{
			return (int)Math.Max(0, Math.Min(999, fraction));
		}

		private static DateTime? ToDateTime(object value)
		{
			if (value is DateTimeOffset)
			{
				return ((DateTimeOffset)value).DateTime;
			}
			if (value is DateTime)
			{
				return (DateTime)value;
			}
			return null;
		}
	}
}

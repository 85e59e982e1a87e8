using System;

namespace Devart.SytaTor.DataGeneration.Extentions
{
	/// <summary>
	/// Helpers of the date, time and interval generators.
	/// </summary>
	public static class DateTimeExtensions
	{
		/// <summary>
		/// The clock time with the zone of the given hours from UTC; null when the time in UTC falls
		/// outside the range of dates.
		/// </summary>
		public static DateTimeOffset? TryCreateDateTimeOffset(this DateTime value, int timeZoneHours)
		{
			TimeSpan offset = TimeSpan.FromHours(timeZoneHours);
			long utcTicks = value.Ticks - offset.Ticks;
			if (utcTicks < DateTime.MinValue.Ticks || utcTicks > DateTime.MaxValue.Ticks)
			{
				return null;
			}
			return new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Unspecified), offset);
		}

		public static bool IsBetween(this TimeSpan value, TimeSpan minValue, TimeSpan maxValue)
		{
			return value >= minValue && value <= maxValue;
		}

		/// <summary>
		/// Whether a value lies from min to max, both included, compared as the values' own type
		/// compares them (a DateTimeOffset by its instant).
		/// </summary>
		public static bool IsBetween(this object value, object minValue, object maxValue)
		{
			IComparable comparable = (IComparable)value;
			return comparable.CompareTo(minValue) >= 0 && comparable.CompareTo(maxValue) <= 0;
		}

		/// <summary>
		/// The interval with its part under a second replaced by the milliseconds given (negative
		/// for a negative interval).
		/// </summary>
		public static TimeSpan SetMilliseconds(this TimeSpan value, int milliseconds)
		{
			return new TimeSpan(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond + milliseconds * TimeSpan.TicksPerMillisecond);
		}

		public static DateTimeOffset SetMilliseconds(this DateTimeOffset value, int milliseconds)
		{
			return new DateTimeOffset(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond + milliseconds * TimeSpan.TicksPerMillisecond, value.Offset);
		}
	}
}

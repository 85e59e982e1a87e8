using System;
using System.Runtime.InteropServices;
using Devart.Data.Oracle;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Extentions;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

using Devart.SytaTor.DataGeneration.Oracle;
using Devart.SytaTor.DataGeneration.Oracle.Options;

namespace Devart.SytaTor.DataGeneration.Generators.Oracle
{
	/// <summary>
	/// Represents the oracle timestamp with time zone generator.
	/// </summary>
	/// <example>15.05.2010 02:25:57 +02:00</example>
	[DgInfo(
		Name = nameof(OracleDataGeneratorSR.GeneratorNameTimestampTZ),
		Description = nameof(OracleDataGeneratorSR.GeneratorDescriptionTimestampTZ),
		ResourceSource = typeof(OracleDataGeneratorSR), IsBaseGenerator = true)]
	[DgGeneratedType("TIMESTAMP WITH TIME ZONE")]
	[DgOptionsType(typeof(OracleTimestampTZGeneratorOptions))]
	[DgPreviewFormatter(typeof(OracleTimestampPreviewFormatter))]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[Guid("B7F4BEB8-8508-42DC-98BB-E40523BB8DE8")]
	public class OracleTimestampTZGenerator : DateTimeGenerator
	{
		#region Varible

		/// <summary>
		/// The minimum value.
		/// </summary>
		protected DateTimeOffset minValue;

		/// <summary>
		/// The maximum value.
		/// </summary>
		protected DateTimeOffset maxValue;

		#endregion Varible

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OracleTimestampTZGenerator"/> class.
		/// </summary>
		/// <param name="options">The options.</param>
		public OracleTimestampTZGenerator(IGeneratorOptions options)
			: base(options)
		{
			// The bounds of every range type: the sequential values start at minValue and stop past
			// maxValue.
			if (this.timeZoneOptions != null)
			{
				minValue = CreateDateTimeOffset(this.minDateTime, this.timeZoneOptions.MinTimeZone);
				maxValue = CreateDateTimeOffset(this.maxDateTime, this.timeZoneOptions.MaxTimeZone);
			}
		}

		#endregion Constructors

		#region Inherited Methods

		
		protected override object GenerateNextRandom(IDgContext context)
		{
			var obj = base.GenerateNextRandom(context);
			if (obj is DBNull)
				return obj;

			var dateTime = Convert.ToDateTime(obj);

			// If the offset cannot be applied, the fallback is offset 0 for non-DateTime ranges
			// and minValue for DateTime ranges.
			var tryDateTime = dateTime.TryCreateDateTimeOffset(GetTimeZone());
			if (dateTimeRangeOptions.DateTimeRange != DateTimeRangeType.DateTime)
				return tryDateTime.HasValue ? tryDateTime.Value : dateTime.TryCreateDateTimeOffset(0).Value;

			var result = tryDateTime.HasValue ? tryDateTime.Value : minValue;

			// In unique mode, out-of-range values are kept rather than clamped to minValue.
			if (!IsUniqueMode && !result.IsBetween(minValue, maxValue))
				result = minValue;

			return result;
		}

		/// <summary>
		/// Determines whether equivalent min max value exists.
		/// </summary>
		/// <param name="value">Equivalent value.</param>
		/// <returns>
		///   <c>true</c> is min and max values are equivalent; otherwise, <c>false</c>.
		/// </returns>
		protected override bool IsMinMaxEquivalent(out object value)
		{
			value = minValue;
			// This compares only the DateTime bounds; differing min and max time zones still count
			// as equivalent.
			return (dateTimeRangeOptions == null || dateTimeRangeOptions.DateTimeRange == DateTimeRangeType.DateTime) &&
				minDateTime == maxDateTime;
		}

		/// <summary>
		/// Gets default sequential value.
		/// </summary>
		/// <returns>Default value.</returns>
		protected override object GetDefaultSequentialValue()
		{
			return this.minValue;
		}

		/// <summary>
		/// Tries to generate the next sequential value.
		/// </summary>
		/// <returns>Generated sequential value.</returns>
		protected override object TryGenerateNextSequential()
		{
			var next = (DateTimeOffset)this.LastGeneratedValue + (TimeSpan)this.incrementOptions.Increment;
			// The offset is picked again for each sequential value; if it cannot be applied, the
			// last value is returned and the sequence stalls.
			var nextWithTimeZone = next.DateTime.TryCreateDateTimeOffset(GetTimeZone());

			if (nextWithTimeZone.HasValue)
			{
				var millisecond = this.minValue.Millisecond;

				if (base.IsRandomizeFraction)
				{
					millisecond = base.GetRandomizedFraction();
				}

				return nextWithTimeZone.Value.SetMilliseconds(millisecond);
			}

			return this.LastGeneratedValue;
		}

		/// <summary>
		/// Determines whether sequential has exceeded.
		/// </summary>
		/// <param name="newGeneratedValue">New generated value.</param>
		/// <returns>
		///   <c>true</c> if sequential has exceeded; otherwise, <c>false</c>.
		/// </returns>
		protected override bool IsSequentialOverflowed(object newGeneratedValue)
		{
			return !newGeneratedValue.IsBetween(minValue, maxValue);
		}

		#endregion Inherited Methods

		#region Methods

		private int GetTimeZone()
		{
			// Random.Next is called with MinTimeZone and MaxTimeZone as its bounds.
			return !this.timeZoneOptions.IsRandomizeZone ? 
				this.timeZoneOptions.MinTimeZone : this.Random.Next(this.timeZoneOptions.MinTimeZone, this.timeZoneOptions.MaxTimeZone);
		}

		private DateTimeOffset CreateDateTimeOffset(DateTime dateTime, int timeZoneHours)
		{
			var timeZone = new TimeSpan(timeZoneHours, 0, 0);

			// The clock time is treated as UTC and shifted by the zone hours. For example, 10:00
			// with zone +2 gives 08:00 with offset +00:00.
			var date = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond,
				DateTimeKind.Utc);

			try
			{
				date = date - timeZone;
				return new DateTimeOffset(date);
			}
			catch (ArgumentOutOfRangeException)
			{
				// Near the DateTime limits the shift overflows, and the unshifted UTC value is
				// used instead.
				return new DateTimeOffset(date);
			}
		}
		#endregion Methods
	}
}

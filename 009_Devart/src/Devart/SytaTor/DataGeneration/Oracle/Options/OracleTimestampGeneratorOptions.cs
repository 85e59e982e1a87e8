using System;
using System.Xml.Serialization;
using Devart.ComponentModel.Runtime;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Extentions;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Timestamp options split each bound into date, time of day to whole seconds, and a fraction.
	/// The fraction is fed into DateTime as milliseconds.
	/// </summary>
	[Serializable]
	public class OracleTimestampGeneratorOptions : DateGeneratorOptionsBase<DateTimeOffset>, IDateOptions, ITimeOptions, ITimeFractionOptions, IPrecisionScaleOptions, IMinMaxValueOptions
	{
		private static readonly DateTime minAllowedDateTime = new DateTime(1, 1, 1);
		private static readonly DateTime maxAllowedDateTime = new DateTime(9999, 12, 31);
		private static readonly DateTime defaultMinValueDateTime = new DateTime(1970, 1, 1);
		/// <summary>
		/// Initializes a new instance of the OracleTimestampGeneratorOptions class. 
		/// </summary>
		/// <remarks>This constructor is used for debug purpose. New instance with default values is created</remarks>
		public OracleTimestampGeneratorOptions()
			: this(null, null)
		{
		}

		private int scale;
		/// <summary>
		/// The scale is capped at 3 fractional digits, because the fraction ends up in the DateTime
		/// millisecond field.
		/// </summary>
		private int fractionLengthMaxAllowed = 3;
		private DateTime minDate;
		private DateTime maxDate;
		public OracleTimestampGeneratorOptions(DgColumn column, DgSettings settings)
		: base(column, settings)
		{
			// MaxFraction is set again below. At this point MaxAllowedFraction is still 0, because
			// Scale has not been set.
			MaxFraction = DefaultMaxFraction;
			IsRandomizeTime = IsRandomizeFraction = IsRandomizeDate = true;
			MinDate = DefaultMinDate;
			MaxDate = DefaultMaxDate;
			MinTime = new TimeSpan(0, 0, 1);
			MaxTime = new TimeSpan(23, 59, 59);
			MinFraction = DefaultMinFraction;
			MaxFraction = DefaultMaxFraction;
			// The default increment is one day.
			Increment = new TimeSpan(1, 0, 0, 0);
		}

		#region Properties

		/// <summary>
		/// Gets the minimum allowed increment.
		/// </summary>
		/// <value>The minimum value of the increment in the set of generated value, equal to 1 second.</value>
		/// <remarks>The minimum allowed increment for the date and time values formed by the DateGeneratorOptionsBase class is equal to 1 second.</remarks>
		public override object MinIncrement
		{
			get
			{
				return new TimeSpan(0, 0, 0, 1);
			}
		}

		/// <summary>
		/// Gets the maximum allowed increment.
		/// </summary>
		/// <value>The maximum value of the increment in the set of generated value, equal to 32767 days, 23 hours, 59 minutes and 59 seconds.</value>
		/// <remarks>The maximum allowed increment for the date and time values formed by the DateGeneratorOptionsBase class is equal to 32767 days, 23 hours, 59 minutes and 59 seconds.</remarks>
		public override object MaxIncrement
		{
			get
			{
				return new TimeSpan(32767, 23, 59, 59);
			}
		}

		/// <summary>
		/// Gets or sets a value that specifies the minimum value for the range of date values to be generated.
		/// </summary>
		/// <value>The minimum value for the range of <see cref="T:System.DateTime" /> values to be generated. This property return 01.01.1970 by default.</value>
		/// <remarks>The MinDate property specifies the minimum value for the range of <see cref="T:System.DateTime" /> values to be generated. It can be used to form values for the generated values for columns of any DateTime type. The UI representation has the same value with <see cref="P:System.DateTime.Date" /> property of the <see cref="T:System.DateTime" /> instance.</remarks>
		public DateTime MinDate
		{
			get
			{
				return minDate;
			}
			set
			{
				// Only the date part is kept; the time of day lives in MinTime.
				minDate = value.Date;
			}
		}

		/// <summary>
		/// Gets or sets a value that specifies the maximum value for the range of date values to be generated.
		/// </summary>
		/// <value>The maximum value for the range of <see cref="T:System.DateTime" /> values to be generated. This property return <b>the current day</b> by default.</value>
		/// <remarks>The MaxDate property specifies the maximum value for the range of DateTime values to be generated. It can be used to form values for the generated values for columns of any DateTime type. The UI representation has the same value with Date property of the DateTime instance.</remarks>
		public DateTime MaxDate
		{
			get
			{
				return maxDate;
			}
			set
			{
				maxDate = value.Date;
			}
		}

		/// <summary>
		/// Gets the minimum allowed date for the current type of the column.
		/// </summary>
		/// <value>The minimum allowed date for the current type of the column. This property always returns 01.01.0001.</value>
		/// <remarks>The MinAllowedDate property returns the minimum allowed date for the generated timestamp values.</remarks>
		public DateTime MinAllowedDate
		{
			get
			{
				return minAllowedDateTime;
			}
		}

		/// <summary>
		/// Gets the maximum allowed date for the current type of the column.
		/// </summary>
		/// <value>The maximum allowed date for the current type of the column. This property always returns 31.12.9999.</value>
		/// <remarks>The MaxAllowedDate property returns the maximum allowed date for the generated timestamp values.</remarks>
		public DateTime MaxAllowedDate
		{
			get
			{
				return maxAllowedDateTime;
			}
		}

		/// <summary>
		/// Gets the maximum default date.
		/// </summary>
		/// <value>The default max date value equal to DateTime.Now by default.</value>
		public DateTime DefaultMaxDate
		{
			get
			{
				// The default maximum date is read on each call, so its value moves with the
				// current time.
				return DateTime.Now;
			}
		}

		/// <summary>
		/// Gets the minimum default date.
		/// </summary>
		/// <value>The default minimum date value equal to the value that represents 01.01.1970 by default.</value>
		public DateTime DefaultMinDate
		{
			get
			{
				return defaultMinValueDateTime;
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the generator randomizes date in a range of <see cref="T:System.DateTime" /> values to be generated.
		/// </summary>
		/// <value><b>true</b> if the date range is randomized; otherwise, <b>false</b>.</value>
		public bool IsRandomizeDate { get; set; }

		/// <summary>
		/// Gets or sets a value that specifies the minimum value for the range of time values to be generated.
		/// </summary>
		/// <value>The minimum value for the range of time values to be generated. This property returns 00:00:01 by default.</value>
		/// <remarks>The MinTime property specifies the minimum value for the range of <see cref="T:System.DateTime" /> values to be generated. It can be used to form values for the generated values for columns of any DateTime type. The UI representation has the same value with <see cref="P:System.DateTime.Timeofday" /> property of the <see cref="T:System.DateTime" /> instance.</remarks>
		[XmlIgnore]
		public TimeSpan MinTime { get; set; }

		/// <summary>
		/// Gets or sets a value that specifies the maximum value for the range of time values to be generated.
		/// </summary>
		/// <value>The maximum value for the range of time values to be generated. This property returns 23:59:59 by default.</value>
		/// <remarks>The MaxTime property specifies the maximum value for the range of <see cref="T:System.DateTime" /> values to be generated. It can be used to form values for the generated values for columns of any DateTime type. The UI representation has the same value with <see cref="P:System.DateTime.Timeofday" /> property of the <see cref="T:System.DateTime" /> instance.</remarks>
		[XmlIgnore]
		public TimeSpan MaxTime { get; set; }

		/// <summary>
		/// Gets or sets a value that indicates whether the generator randomizes time in a range of <see cref="T:System.DateTime" /> values to be generated.
		/// </summary>
		/// <value><b>true</b> if the time range is randomized; otherwise, <b>false</b>.</value>
		public bool IsRandomizeTime { get; set; }
		public TimePrecision TimePrecision
		{
			get
			{
				return TimePrecision.UpToSeconds;
			}
		}

		/// <summary>
		/// Gets or sets a value that specifies the minimum value for the fraction part of the values to be generated.
		/// </summary>
		/// <value>The minimum value for the fraction part of the values to be generated.</value>
		public decimal MinFraction { get; set; }
		public decimal MaxFraction { get; set; }
		/// <summary>
		/// Gets the minimum allowed value for the fraction part of an instance of the TimeSpan class.
		/// </summary>
		/// <value>The minimum allowed value for the fraction part of an instance of the TimeSpan class.</value>
		/// <remarks>This property always returns zero.</remarks>
		public decimal MinAllowedFraction
		{
			get
			{
				return decimal.Zero;
			}
		}
		/// <summary>
		/// Gets the maximum allowed value for the fraction part of an instance of the TimeSpan class.
		/// </summary>
		/// <value>The maximum allowed value for the fraction part of an instance of the TimeSpan class.</value>
		/// <remarks>This property is recalculated when the Scale property is set.</remarks>
		public decimal MaxAllowedFraction { get; set; }

		/// <summary>
		/// Gets the minimum default value for the fraction part of an instance of the TimeSpan class.
		/// </summary>
		/// <value>The minimum default value for the fraction part of an instance of the TimeSpan class.</value>
		public decimal DefaultMinFraction
		{
			get
			{
				return MinAllowedFraction;
			}
		}
		/// <summary>
		/// Gets the maximum default value for the fraction part of an instance of the TimeSpan class.
		/// </summary>
		/// <value>The maximum default value for the fraction part of an instance of the TimeSpan class.</value>
		public decimal DefaultMaxFraction
		{
			get
			{
				return MaxAllowedFraction;
			}
		}
		/// <summary>
		/// Gets or sets a value that indicates whether the fraction is randomized.
		/// </summary>
		/// <value><b>true</b> if the fraction is randomized; otherwise, <b>false</b>.</value>
		public bool IsRandomizeFraction { get; set; }

		/// <summary>
		/// Gets or sets a value that specifies the scale of generated data.
		/// </summary>
		/// <value>Aplicable Scale</value>
		public int Scale
		{
			get
			{
				return scale;
			}
			set
			{
				if (value > fractionLengthMaxAllowed)
				{
					scale = fractionLengthMaxAllowed;
				}
				else
				{
					scale = value;
				}
				// The fraction limit follows the capped scale. For example, a scale of 3 gives 999
				// and a scale of 0 gives 0.
				MaxAllowedFraction = MathHelper.GetMaxDecimal(scale, 0);
			}
		}

		public int Precision { get; set; }

		[XmlElement("MaxTime")]
		public long MaxTimeTicks
		{
			get
			{
				return MaxTime.Ticks;
			}
			set
			{
				MaxTime = new TimeSpan(value);
			}
		}

		[XmlElement("MinTime")]
		public long MinTimeTicks
		{
			get
			{
				return MinTime.Ticks;
			}
			set
			{
				MinTime = new TimeSpan(value);
			}
		}

		/// <summary>
		/// Gets or sets the minimum date and time value to be generated.
		/// </summary>
		/// <value>The minimum date and time value to be generated.</value>
		object IMinMaxValueOptions.MinValue
		{
			get
			{
				// The fraction is passed as milliseconds, so it must stay within 0–999 or the
				// DateTime constructor throws.
				return new DateTime(minDate.Year, minDate.Month, minDate.Day, MinTime.Hours, MinTime.Minutes, MinTime.Seconds, (int)MinFraction);
			}
			set
			{
				DateTime datetimeValue = Convert.ToDateTime(value);
				MinDate = datetimeValue.Date;
				// The milliseconds are stripped from the time and stored separately as the
				// fraction.
				MinTime = DateTimeExtensions.SetMilliseconds(datetimeValue.TimeOfDay, 0);
				MinFraction = datetimeValue.Millisecond;
			}
		}

		/// <summary>
		/// Gets or sets the maximum date and time value to be generated.
		/// </summary>
		/// <value>The maximum date and time value to be generated.</value>
		object IMinMaxValueOptions.MaxValue
		{
			get
			{
				return new DateTime(maxDate.Year, maxDate.Month, maxDate.Day, MaxTime.Hours, MaxTime.Minutes, MaxTime.Seconds, (int)MaxFraction);
			}
			set
			{
				DateTime datetimeValue = Convert.ToDateTime(value);
				MaxDate = datetimeValue.Date;
				MaxTime = DateTimeExtensions.SetMilliseconds(datetimeValue.TimeOfDay, 0);
				MaxFraction = datetimeValue.Millisecond;
			}
		}

		/// <summary>
		/// Gets the minimum allowed value, that can be stored in a column of current type.
		/// </summary>
		/// <value>The minimum allowed date.</value>
		object IMinMaxValueOptions.MinAllowedValue
		{
			get
			{
				return this.MinAllowedDate;
			}
		}

		/// <summary>
		/// Gets the maximum allowed value, that can be stored in a column of current type.
		/// </summary>
		/// <value>The maximum allowed date.</value>
		object IMinMaxValueOptions.MaxAllowedValue
		{
			get
			{
				return this.MaxAllowedDate;
			}
		}

		/// <summary>
		/// Sets this instance of generator options to the specified column settings.
		/// </summary>
		/// <param name="column">The instance of the DgColumn class to get settings.</param>
		/// <param name="settings">The instance of the DgSettings class to get additional settings.</param>
		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			// Scale is applied after the base Assign, so the column scale (0 when absent) sets
			// MaxAllowedFraction last.
			Scale = column.DataType.Scale.GetValueOrDefault(0);
		}

		/// <summary>
		/// Gets the validate results.
		/// </summary>
		/// <returns>A List of ValidationResult values which represent validation results.</returns>
		#region GeneradorFromOffset
		protected override System.Collections.Generic.List<ValidationResult> GetValidateResults()
		{
			var results = base.GetValidateResults();
			if (results != null && results.Count > 0)
			{
				return results;
			}
			results = new System.Collections.Generic.List<ValidationResult>();
			if (DateTimeRange == DateTimeRangeType.CustomOffset)
			{
				long minTimeTicks = new TimeSpan(OffsetFromColumnMinDays, OffsetFromColumnMinTime.Hours, OffsetFromColumnMinTime.Minutes, OffsetFromColumnMinTime.Seconds).Ticks;
				long maxTimeTicks = new TimeSpan(OffsetFromColumnMaxDays, OffsetFromColumnMaxTime.Hours, OffsetFromColumnMaxTime.Minutes, OffsetFromColumnMaxTime.Seconds).Ticks;
				if (minTimeTicks > maxTimeTicks)
				{
					results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinLessOrEqualToMax));
					return results;
				}
			}
			else if (DateTimeRange != DateTimeRangeType.CustomMinMaxValue)
			{
				// For range types other than custom min/max and custom offset, null is returned
				// rather than an empty list.
				return null;
			}

			// Date order and the upper bound are checked only when the date is randomized; the
			// lower bound is always checked.
			if (IsRandomizeDate && MinDate > MaxDate)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinLessOrEqualToMax));
			}

			if (IsRandomizeDate && MaxDate > MaxAllowedDate)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMaxCannotBeMoreThanMaxAllowed));
			}

			if (MinDate < MinAllowedDate)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinCannotBeLessThanMinAllowed));
			}
			// The time order is checked only when the date is fixed, and the fraction order only
			// when the time is fixed as well. The fraction bounds are always checked.
			if (MinDate == MaxDate || !IsRandomizeDate)
			{
				if (IsRandomizeTime && MinTime > MaxTime)
				{
					results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinLessOrEqualToMax));
				}
				else if (MinTime == MaxTime || !IsRandomizeTime)
				{
					if (IsRandomizeFraction && MinFraction > MaxFraction)
					{
						results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinLessOrEqualToMax));
					}
				}
			}
			if (MinFraction < MinAllowedFraction)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinCannotBeLessThanMinAllowed));
			}
			if (MaxFraction > MaxAllowedFraction && IsRandomizeFraction)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMaxCannotBeMoreThanMaxAllowed));
			}
			if (results.Count > 0)
			{
				return results;
			}
			// Null here means no errors, and callers must accept null as well as an empty list.
			return null;
		}
		#endregion
		#endregion
	}
}

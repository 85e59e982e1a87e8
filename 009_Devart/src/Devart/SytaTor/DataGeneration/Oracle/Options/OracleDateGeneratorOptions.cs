using System;
using System.Xml.Serialization;
using Devart.ComponentModel.Runtime;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for generation of a date for Oracle database.
	/// </summary>
	/// <remarks>An instance of the OracleDateGeneratorOptions class is used to set options for the generation of a date and time information for Oracle database. There are various options, including minimum and maximum limits for this set of values.</remarks>
	[Serializable]
	public class OracleDateGeneratorOptions : DateGeneratorOptions, ITimeOptions
	{
		/// <summary>
		/// Initializes a new instance of the OracleDateGeneratorOptions class. 
		/// </summary>
		/// <remarks>This constructor is used for debug purpose. New instance with default values is created</remarks>
		public OracleDateGeneratorOptions() : this(null, null)
		{

		}

		/// <summary>
		/// Initializes a new instance of the OracleDateGeneratorOptions class with the specified column and setting.
		/// </summary>
		/// <param name="column">The concrete column used in data generation process.</param>
		/// <param name="settings">The concrete settings.</param>
		public OracleDateGeneratorOptions(DgColumn column, DgSettings settings) : base(column, settings)
		{
			// Date and time are both randomized by default. The time window starts at one second
			// past midnight, so exact midnight is excluded unless MinTime is changed.
			IsRandomizeDate = IsRandomizeTime = true;
			MinTime = new TimeSpan(0, 0, 1);
			MaxTime = new TimeSpan(23, 59, 59);
		}

		/// <summary>
		/// Gets the minimum allowed increment.
		/// </summary>
		/// <value>The minimum value of the increment in the set of generated value, equal to 1 second.</value>
		/// <remarks>The minimum allowed increment for the date and time values formed by the DateGeneratorOptionsBase class is equal to 1 second.</remarks>
		public override object MinIncrement
		{
			get
			{
				// One second is the smallest step, which matches TimePrecision.UpToSeconds.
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
				// 32767 days plus 23:59:59 is the largest increment accepted.
				return new TimeSpan(32767, 23, 59, 59);
			}
		}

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
		/// <summary>
		/// DATE values carry no fractional seconds, so the reported precision stops at seconds.
		/// </summary>
		public TimePrecision TimePrecision
		{
			get
			{
				return TimePrecision.UpToSeconds;
			}
		}

		/// <summary>
		/// Gets or sets the maximum value for the range of time values to be generated in ticks.
		/// </summary>
		/// <value>The maximum value for the range of time values to be generated in ticks. By default this property is set to maximum value for the time values formed by the DateGeneratorOptionsBase class.</value>
		/// <remarks>The MaxTime property specifies the maximum value for the range of time values to be generated. It can be used to form values for columns of any <b>DateTime</b> type. Implementing this property is required to support serializing of an instance of the DateGeneratorOptionsBase class.</remarks>
		[XmlElement("MaxTime")]
		public long MaxTimeTicks
		{
			get
			{
				// MinTime and MaxTime are not serialized themselves; these tick properties stand
				// in for them under the element names "MaxTime" and "MinTime".
				return MaxTime.Ticks;
			}
			set
			{
				MaxTime = new TimeSpan(value);
			}
		}

		/// <summary>
		/// Gets or sets the minimum value for the range of time values to be generated in ticks.
		/// </summary>
		/// <value>The minimum value for the range of time values to be generated in ticks.</value>
		/// <remarks>The MinTime property specifies the minimum value for the range of time values to be generated. It can be used to form values for any <b>DateTime</b> type columns. Implementing this property is required to support serializing of an instance of the DateGeneratorOptionsBase class.</remarks>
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
		/// Gets the validate results.
		/// </summary>
		/// <returns>A List of ValidationResult values which represent validation results.</returns>
		protected override System.Collections.Generic.List<ValidationResult> GetValidateResults()
		{
			var results = base.GetValidateResults();
			// The time window only matters when the date cannot vary, that is when both dates are
			// equal or the date is not randomized. Then only MinTime <= MaxTime is checked, and
			// the base results are returned without the offset check.
			if (DateTimeRange == DateTimeRangeType.CustomMinMaxValue && (MinDate == MaxDate || !IsRandomizeDate))
			{
				if (MinTime > MaxTime)
				{
					results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinLessOrEqualToMax));
				}
				// This returns the list built by the first base call, with any time error appended
				// to it.
				return results;
			}
			if (DateTimeRange == DateTimeRangeType.CustomOffset)
			{
				// Each offset is rebuilt as days plus the hours, minutes and seconds of its time
				// part; milliseconds are dropped. For example, 1 day and 02:00:00 is 26 hours in
				// ticks.
				long minTimeTicks = new TimeSpan(OffsetFromColumnMinDays, OffsetFromColumnMinTime.Hours, OffsetFromColumnMinTime.Minutes, OffsetFromColumnMinTime.Seconds).Ticks;
				long maxTimeTicks = new TimeSpan(OffsetFromColumnMaxDays, OffsetFromColumnMaxTime.Hours, OffsetFromColumnMaxTime.Minutes, OffsetFromColumnMaxTime.Seconds).Ticks;
				if (minTimeTicks > maxTimeTicks)
				{
					results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinLessOrEqualToMax));
					return results;
				}
			}
			// This calls the base a second time and returns that fresh list, so the list collected
			// above is discarded.
			return base.GetValidateResults();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of date-time values of type T: how they are bounded (a range, each part in its
	/// limits, or an offset from another column's value of the row), the increment of the
	/// sequential mode, nulls, uniqueness and distribution. The range itself is the subclasses'
	/// (IDateOptions, ITimeOptions, ITimeFractionOptions).
	/// </summary>
	[Serializable]
	public abstract class DateGeneratorOptionsBase<T> : GeneratorOptions, INullableOptions, IUniqueableOptions, IValueDistributionOptions,
		IValueDistributionSequential, IIncrementOptions, IDateTimeRangeOptions, IDateTimeOffsetOptions
	{
		protected DateGeneratorOptionsBase()
		{
		}

		protected DateGeneratorOptionsBase(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
		}

		/// <summary>
		/// The step of the sequential mode, a TimeSpan; one day to start with.
		/// </summary>
		[XmlIgnore]
		public object Increment { get; set; } = new TimeSpan(1, 0, 0, 0);

		/// <summary>
		/// The increment in ticks, as the document keeps it.
		/// </summary>
		[XmlElement("Increment")]
		public long IncrementTicks
		{
			get
			{
				return ((TimeSpan)Increment).Ticks;
			}
			set
			{
				Increment = new TimeSpan(value);
			}
		}

		[XmlIgnore]
		public virtual object MinIncrement => new TimeSpan(0, 0, 0, 1);

		[XmlIgnore]
		public virtual object MaxIncrement => new TimeSpan(32767, 23, 59, 59);

		public DateTimeRangeType DateTimeRange { get; set; }

		/// <summary>
		/// The column whose value in the row the offsets are added to (CustomOffset).
		/// </summary>
		public string OffsetFromColumn { get; set; }

		public int OffsetFromColumnMinDays { get; set; }

		[XmlIgnore]
		public TimeSpan OffsetFromColumnMinTime { get; set; }

		public int OffsetFromColumnMaxDays { get; set; }

		[XmlIgnore]
		public TimeSpan OffsetFromColumnMaxTime { get; set; }

		[XmlElement("OffsetFromColumnMinTime")]
		public long OffsetFromColumnMinTimeTicks
		{
			get
			{
				return OffsetFromColumnMinTime.Ticks;
			}
			set
			{
				OffsetFromColumnMinTime = new TimeSpan(value);
			}
		}

		[XmlElement("OffsetFromColumnMaxTime")]
		public long OffsetFromColumnMaxTimeTicks
		{
			get
			{
				return OffsetFromColumnMaxTime.Ticks;
			}
			set
			{
				OffsetFromColumnMaxTime = new TimeSpan(value);
			}
		}

		public bool AllowNulls { get; set; }

		public int NullProportion { get; set; } = 10;

		public bool Unique { get; set; }

		public bool IsAlwaysUnique { get; set; }

		public ValueDistributionMode ValueDistributionMode { get; set; }

		public int SeedValue { get; set; }

		/// <summary>
		/// The increment of the sequential mode within its limits.
		/// </summary>
		protected override List<ValidationResult> GetValidateResults()
		{
			var results = new List<ValidationResult>();
			if (ValueDistributionMode == ValueDistributionMode.Sequential && Increment is TimeSpan)
			{
				TimeSpan increment = (TimeSpan)Increment;
				if (MinIncrement is TimeSpan && increment < (TimeSpan)MinIncrement)
				{
					results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinCannotBeLessThanMinAllowed));
				}
				if (MaxIncrement is TimeSpan && increment > (TimeSpan)MaxIncrement)
				{
					results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMaxCannotBeMoreThanMaxAllowed));
				}
			}
			return results;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Devart.ComponentModel.Runtime;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Extentions;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
    /// <summary>
    /// Options for generating day-to-second interval values: a day count plus a time of day and a
    /// millisecond fraction, with limits derived from the column's precision and scale.
    /// </summary>
    [Serializable]
    public class DSIntervalGeneratorOptions :
       GeneratorOptions,
       INullableOptions,
       IUniqueableOptions,
       ITimeOptions,
       ITimeFractionOptions,
       IPrecisionScaleOptions,
       IIncrementOptions,
       IValueDistributionSequential,
       IDateTimeRangeOptions,
       IValueDistributionOptions,
       IMinMaxValueOptions,
       IDSIntervalOptions
    {
        /// <summary>
        /// The parameterless constructor lets XML serialization create the object; it runs the full
        /// constructor with no container or column.
        /// </summary>
        public DSIntervalGeneratorOptions()
           : this(null, null)
        {
        }

        private int scale;
        private int precision;
        private TimeSpan minTime;
        private TimeSpan maxTime;
        /// <summary>
        /// Precision is capped at 9 digits for the day part and scale at 3 fraction digits, since
        /// TimeSpan only holds whole milliseconds below the second.
        /// </summary>
        private readonly int precisionLengthMaxAllowed = 9;
        private readonly int fractionLengthMaxAllowed = 3;

        public DSIntervalGeneratorOptions(IIocContainer container, DgColumn column)
           : base(container, column)
        {
            IsRandomizeTime = true;
            MinTime = new TimeSpan(0, 0, 0);
            MaxTime = new TimeSpan(23, 59, 59);
            MinFraction = DefaultMinFraction;
            MaxFraction = DefaultMaxFraction;
            // The increment is one day when more than one day value is allowed, otherwise one
            // hour. The allowed day range is still zero here because Precision has not been set
            // yet.
            Increment = MinAllowedDay < MaxAllowedDay ? new TimeSpan(1, 0, 0, 0) : new TimeSpan(0, 1, 0, 0);
            MinDay = 0;
            MaxDay = MaxAllowedDay;

            // Both randomize flags start out false until Assign sets a precision and scale,
            // because the allowed minimum and maximum are both zero before then.
            IsRandomizeFraction = MinAllowedFraction != MaxAllowedFraction;
            IsRandomizeDay = !(MinAllowedDay == MaxAllowedDay);
        }

        #region INullableOptions

        /// <summary>
        /// Gets or sets a value indicating whether this column allow Nulls.
        /// </summary>
        public bool AllowNulls { get; set; }

        /// <summary>
        /// Gets or sets a percentage of Null values in generated values
        /// </summary>
        public int NullProportion { get; set; }

        #endregion

        #region IUniqueableOptions

        /// <summary>
        /// Gets or sets a value indicating that generated values should be unique
        /// </summary>
        public bool Unique { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that all existing values should be unique is table
        /// </summary>
        public bool IsAlwaysUnique { get; set; }

        #endregion

        #region ITimeOptions

        [XmlIgnore]
        public TimeSpan MinTime
        {
            get { return minTime; }
            // Only the absolute hours, minutes and seconds are kept, so the stored time is always
            // a non-negative value under one day. The sign comes only from the day part when
            // MinValue or MaxValue is built.
            set { minTime = new TimeSpan(0, Math.Abs(value.Hours), Math.Abs(value.Minutes), Math.Abs(value.Seconds), 0); }
        }

        [XmlIgnore]
        public TimeSpan MaxTime
        {
            get { return maxTime; }
            set { maxTime = new TimeSpan(0, Math.Abs(value.Hours), Math.Abs(value.Minutes), Math.Abs(value.Seconds), 0); }
        }

        /// <summary>
        /// Gets or sets a value indicating are values for time(hours, minutes, seconds) random or determined in generator options
        /// </summary>
        public bool IsRandomizeTime { get; set; }

        /// <summary>
        /// Returns a fixed None because this options type keeps no separate time precision.
        /// </summary>
        public TimePrecision TimePrecision
        {
            get { return TimePrecision.None; }
        }

        #endregion

        #region ITimeFractionOptions

        /// <summary>
        /// Gets or sets minimum value for generated times
        /// </summary>
        public decimal MinFraction { get; set; }

        /// <summary>
        /// Gets or sets the minimum available value for the min times 
        /// </summary>
        public decimal MinAllowedFraction { get { return 0; }}

        /// <summary>
        /// Gets or sets maximum value for generated times
        /// </summary>
        public decimal MaxFraction { get; set; }

        /// <summary>
        /// Gets or sets the maximum available value for the max times 
        /// </summary>
        public decimal MaxAllowedFraction { get; set; }

        /// <summary>
        /// Gets or sets the default minimum value for time
        /// </summary>
        public decimal DefaultMinFraction { get { return MinAllowedFraction; } }

        /// <summary>
        /// Gets or sets the default maximum value for time
        /// </summary>
        public decimal DefaultMaxFraction { get { return MaxAllowedFraction; } }

        /// <summary>
        /// Gets or sets a value indicating are values for time (minutes, seconds) random or determined in generator options
        /// </summary>
        public bool IsRandomizeFraction { get; set; }

        #endregion

        #region IPrecisionScaleOptions

        public int Scale
        {
            get { return scale; }
            set
            {
                // Scale above 3 is stored as 3, and MaxAllowedFraction is derived from it; for
                // example, scale 2 gives MathHelper.GetMaxDecimal(2, 0).
                scale = value <= fractionLengthMaxAllowed ? value : fractionLengthMaxAllowed;
                MaxAllowedFraction = MathHelper.GetMaxDecimal(scale, 0);
            }
        }

        public int Precision
        {
            get { return precision; }
            set 
            {
                // Precision above 9 is stored as 9. For example, precision 2 gives max = 99, so
                // days run from -99 to 99.
                precision = value <= precisionLengthMaxAllowed ? value : precisionLengthMaxAllowed;

                var max = (int)Math.Pow(10, precision) - 1;
                // With precision 9, max = 999999999, which is larger than TimeSpan's day range.
                // The limits are then pulled one day inside TimeSpan.MaxValue.Days and
                // TimeSpan.MinValue.Days, so adding the time of day cannot overflow.
                MaxAllowedDay = TimeSpan.MaxValue.Days <= max ? TimeSpan.MaxValue.Days - 1 : max;
                MinAllowedDay = TimeSpan.MinValue.Days >= -max ? TimeSpan.MinValue.Days + 1 : -max;
            }
        }

        #endregion

        #region IIncrementOptions

        /// <summary>
        /// Gets or sets the amount to increment
        /// </summary>
        public object Increment { get; set; }

        /// <summary>
        /// Gets the minimum value of the increment
        /// </summary>
        [XmlIgnore]
        public object MinIncrement { get { return new TimeSpan(0, 0, 0, 1); } }

        /// <summary>
        /// Gets the maximum value of the increment
        /// </summary>
        [XmlIgnore]
        public object MaxIncrement { get { return (TimeSpan)MaxAllowedValue; } }

        #endregion

        #region IDateTimeRangeOptions

        /// <summary>
        /// The range type is fixed at Intersect; setting it throws NotSupportedException.
        /// </summary>
        [XmlIgnore]
        public DateTimeRangeType DateTimeRange { get { return DateTimeRangeType.Intersect; } set { throw new NotSupportedException(); } }

        #endregion

        #region IValueDistributionOptions

        /// <summary>
        /// Gets or sets the ValueDistributionMode value for current <see cref="IValueDistributionSequential "/> implementation
        /// </summary>
        public ValueDistributionMode ValueDistributionMode { get; set; }

        /// <summary>
        /// Gets or sets the seed value for current <see cref="IValueDistributionSequential "/> implementation
        /// </summary>
        public int SeedValue { get; set; }

        #endregion

        #region IMinMaxValueOptions

        /// <summary>
        /// Gets or sets the minimam value for current <see cref="IMinMaxValueOptions "/> implementation
        /// </summary>
        public object MinValue
        {
            get 
            { 
                // For a negative day count the time and fraction are negated, so every component
                // has the same sign. For example, day -2 with time 03:00:00 gives -2.03:00:00
                // rather than -1.21:00:00.
                return MinDay >= 0 ? new TimeSpan(MinDay, MinTime.Hours, MinTime.Minutes, MinTime.Seconds, (int)MinFraction)
                    : new TimeSpan(MinDay, -MinTime.Hours, -MinTime.Minutes, -MinTime.Seconds, -(int)MinFraction);
            }
            set
            {
                TimeSpan timeSpan = (TimeSpan)value;
                MinDay = timeSpan.Days;
                MinTime = timeSpan;
                // The fraction is read as whole milliseconds; Days, time and Milliseconds all
                // carry the TimeSpan's sign, and MinTime drops that sign.
                MinFraction = (decimal)Math.Abs(timeSpan.Milliseconds);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for current <see cref="IMinMaxValueOptions "/> implementation
        /// </summary>
        public object MaxValue
        {
            get 
            {
                // When a part is not randomized, the maximum reuses the minimum's part, so that
                // component stays fixed across the generated range.
                int d = IsRandomizeDay ? MaxDay : MinDay;
                TimeSpan t = IsRandomizeTime ? MaxTime : MinTime;
                int f = IsRandomizeFraction ? (int)MaxFraction : (int)MinFraction;
                // The sign rule is the same as in MinValue: a negative day count negates the time
                // and fraction.
                return d >= 0 ? new TimeSpan(d, t.Hours, t.Minutes, t.Seconds, f) 
                    : new TimeSpan(d, -t.Hours, -t.Minutes, -t.Seconds, -f);
            }
            set
            {
                TimeSpan timeSpan = (TimeSpan)value;
                MaxDay = timeSpan.Days;
                MaxTime = timeSpan;
                MaxFraction = (decimal)Math.Abs(timeSpan.Milliseconds);
            }
        }

        /// <summary>
        /// Gets or sets the minimum available value for the current <see cref="IMinMaxValueOptions "/> implementation
        /// </summary>
        public object MinAllowedValue 
        { 
            // The time parts are zero here but 23:59:59 in MaxAllowedValue; the fraction part is
            // MinAllowedFraction, which is always 0.
            get { return new TimeSpan(MinAllowedDay, 0, 0, 0, (int)MinAllowedFraction); }
        }

        /// <summary>
        /// Gets or sets the maximum available value for the current <see cref="IMinMaxValueOptions "/> implementation
        /// </summary>
        public object MaxAllowedValue 
        {
            get { return new TimeSpan(MaxAllowedDay, 23, 59, 59, (int)MaxAllowedFraction); }
        }
        #endregion

        /// <summary>
        /// The XML stores time spans as ticks under the names MaxTime and MinTime, because the
        /// TimeSpan properties themselves are excluded from XML.
        /// </summary>
        [XmlElement("MaxTime")]
        public long MaxTimeTicks
        {
            get
            {
                return MaxTime.Ticks;
            }
            set
            {
                // This passes through the MaxTime setter, so ticks read from XML are reduced to a
                // non-negative time of day.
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
        /// Gets or sets the minimum value for days
        /// </summary>
        public int MinDay { get; set; }

        /// <summary>
        /// Gets or sets the maximum value for days
        /// </summary>
        public int MaxDay { get; set; }

        /// <summary>
        /// Gets or sets the minimum available value for the min days
        /// </summary>
        [XmlIgnore]
        public int MinAllowedDay { get; private set; }

        /// <summary>
        /// Gets or sets the maximum available value for the max days
        /// </summary>
        [XmlIgnore]
        public int MaxAllowedDay { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating are values for days random or determined in generator options
        /// </summary>
        public bool IsRandomizeDay { get; set; }

        /// <summary>
        /// Precision and scale are read after base.Assign; a column type with no precision or scale
        /// gets 0, and the allowed limits are recomputed from that.
        /// </summary>
        public override void Assign(DgColumn column, DgSettings settings)
        {
            base.Assign(column, settings);

            Precision = column.DataType.Precision ?? 0;
            Scale = column.DataType.Scale ?? 0;
        }

        /// <summary>
        /// Fraction bounds are checked first. The generic min/max check runs only when every
        /// fraction check passes, so only one kind of error is reported at a time.
        /// </summary>
        protected override List<ValidationResult> GetValidateResults()
        {
            var result = new List<ValidationResult>();

            if (MinFraction < MinAllowedFraction)
                result.Add(ValidationResult.CreateError(string.Format(
                        OracleDataGeneratorSR.ValidationMinCannotBeLessThan,
                        OracleDataGeneratorSR.ValidationFractionProperty, MinAllowedFraction)));

            else if (MinFraction > MaxAllowedFraction)
                result.Add(ValidationResult.CreateError(string.Format(
                        OracleDataGeneratorSR.ValidationMinCannotBeMoreThan,
                        OracleDataGeneratorSR.ValidationFractionProperty, MaxAllowedFraction)));

            if (MaxFraction < MinAllowedFraction)
                result.Add(ValidationResult.CreateError(string.Format(
                        OracleDataGeneratorSR.ValidationMaxCannotBeLessThan,
                        OracleDataGeneratorSR.ValidationFractionProperty, MinAllowedFraction)));

            else if (MaxFraction > MaxAllowedFraction)
                result.Add(ValidationResult.CreateError(string.Format(
                        OracleDataGeneratorSR.ValidationMaxCannotBeMoreThan,
                        OracleDataGeneratorSR.ValidationFractionProperty, MaxAllowedFraction)));

            return result.Count > 0 ? result : GetValidateMinMax<TimeSpan>();
        }
    }
}

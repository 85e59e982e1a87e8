using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Devart.ComponentModel.Runtime;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
    /// <summary>
    /// Options for generating year-to-month interval values as YMInterval, with the year range
    /// derived from the column's precision and months always 0 to 11.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(YMInterval))]
    public class YMIntervalGeneratorOptions :
       GeneratorOptions,
       INullableOptions,
       IUniqueableOptions,
       IIncrementOptions,
       IValueDistributionSequential,
       IValueDistributionOptions,
       IMinMaxValueOptions,
       IPrecisionScaleOptions
    {
        /// <summary>
        /// The parameterless constructor lets XML serialization create the object.
        /// </summary>
        public YMIntervalGeneratorOptions() : this(null, null)
        { }

        private YMInterval minIncement = new YMInterval(0, 1);
        private YMInterval maxIncement = new YMInterval(9999, 11);

        /// <summary>
        /// Precision starts at 2, but the allowed year limits are only set when Precision is
        /// assigned, so they stay 0 until then.
        /// </summary>
        private int precision = 2;

        public YMIntervalGeneratorOptions(IIocContainer container, DgColumn column) : base(container, column)
        { 
            Increment = minIncement;
            // This replaces the 9999-year maximum increment with the current allowed maximum. In
            // the constructor that is still 0 years 11 months, because MaxAllowedYear has not been
            // set yet.
            maxIncement = new YMInterval(MaxAllowedYear, MaxAllowedMonth);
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

        #region IIncrementOptions

        /// <summary>
        /// Gets or sets the amount to increment
        /// </summary>
        public object Increment { get; set; }

        /// <summary>
        /// Gets the minimum value of the increment
        /// </summary>
        [XmlIgnore]
        public object MinIncrement { get { return minIncement; } }

        /// <summary>
        /// Gets the maximum value of the increment
        /// </summary>
        [XmlIgnore]
        public object MaxIncrement 
        {
            get { return maxIncement; }
        }

        #endregion

        /// <summary>
        /// Gets or sets the minimam value for current <see cref="IMinMaxValueOptions "/> implementation
        /// </summary>
        public object MinValue
        {
            get { return new YMInterval(MinYear, MinMonth); }
            set
            {
                // A value that is not a YMInterval, including null, is ignored and the current
                // bounds are kept.
                YMInterval timeStump = value as YMInterval;
                if (timeStump != null)
                {
                    MinYear = timeStump.Year;
                    MinMonth = timeStump.Month;
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for current <see cref="IMinMaxValueOptions "/> implementation
        /// </summary>
        public object MaxValue
        {
            get { return new YMInterval(MaxYear, MaxMonth); }
            set
            {
                // A value that is not a YMInterval, including null, is ignored and the current
                // bounds are kept.
                YMInterval timeStump = value as YMInterval;
                if (timeStump != null)
                {
                    MaxYear = timeStump.Year;
                    MaxMonth = timeStump.Month;
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum available value for the current <see cref="IMinMaxValueOptions "/> implementation
        /// </summary>
        public object MinAllowedValue
        {
            get { return new YMInterval(MinAllowedYear, MinAllowedMonth); }
        }

        /// <summary>
        /// Gets or sets the maximum available value for the current <see cref="IMinMaxValueOptions "/> implementation
        /// </summary>
        public object MaxAllowedValue {
            get { return new YMInterval(MaxAllowedYear, MaxAllowedMonth); }
        }

        /// <summary>
        /// Scale is stored but plays no part in any limit.
        /// </summary>
        public int Scale { get; set; }

        public int Precision
        {
            get { return precision; }
            set
            {
                // Precision is not capped. For example, precision 2 allows years from -98 to 99,
                // so the lower limit sits one above the negated maximum. Zero or a negative
                // precision allows only year 0.
                precision = value;
                if (precision > 0)
                {
                    MaxAllowedYear = (int)Math.Pow(10, precision) - 1;
                    MinAllowedYear = -MaxAllowedYear + 1;
                }
                else
                    MaxAllowedYear = MinAllowedYear = 0;
            }
        }

        /// <summary> 
        /// Gets or sets the minimum value for years
        /// </summary>
        public int MinYear { get; set; }

        /// <summary> 
        /// Gets or sets the minimum available value for the min year
        /// </summary>
        [XmlIgnore]
        public int MinAllowedYear { get; set; }

        /// <summary> 
        /// Gets or sets the maximum value for years
        /// </summary>
        public int MaxYear { get; set; }

        /// <summary> 
        /// Gets or sets the maximum available value for the max year
        /// </summary>
        [XmlIgnore]
        public int MaxAllowedYear { get; set; }

        /// <summary> 
        /// Gets or sets the minimum value for months
        /// </summary>
        public int MinMonth { get; set; }

        /// <summary> 
        /// Gets or sets the minimum available value for the min months
        /// </summary>
        [XmlIgnore]
        public int MinAllowedMonth { get { return 0; } }

        /// <summary> 
        /// Gets or sets the maximum value for months
        /// </summary>
        public int MaxMonth { get; set; }

        /// <summary> 
        /// Gets or sets the maximum available value for the max months
        /// </summary>
        [XmlIgnore]
        public int MaxAllowedMonth { get { return 11; } }

        /// <summary> 
        /// Gets or sets a value indicating are values for years random or determined in generator options
        /// </summary>
        public bool IsRandomizeYear { get; set; }

        /// <summary>
        /// Gets or sets a value indicating are values for months random or determined in generator options
        /// </summary>
        public bool IsRandomizeMonth { get; set; }
        
        public override void Assign(DgColumn column, DgSettings settings)
        {
            base.Assign(column, settings);

            // Assign resets the ranges to the full allowed span and turns on randomization for
            // both year and month.
            IsRandomizeYear = IsRandomizeMonth = true;

            // Precision must be set before MaxYear, because MaxYear is copied from the
            // MaxAllowedYear that Precision derives.
            Precision = column.DataType.Precision ?? 0;
            MinYear = 0;
            MaxYear = MaxAllowedYear;
            MinMonth = 0;
            MaxMonth = MaxAllowedMonth;
        }

        /// <summary>
        /// Month bounds are checked first; the generic min/max check runs only when no month error
        /// was found.
        /// </summary>
        protected override List<ValidationResult> GetValidateResults()
        {
            var result = new List<ValidationResult>();

            if (MinMonth < MinAllowedMonth)
                result.Add(ValidationResult.CreateError(string.Format(
                        OracleDataGeneratorSR.ValidationMinCannotBeLessThan,
                        OracleDataGeneratorSR.ValidationMonthProperty, MinAllowedMonth)));

            else if (MinMonth > MaxAllowedMonth)
                result.Add(ValidationResult.CreateError(string.Format(
                        OracleDataGeneratorSR.ValidationMinCannotBeMoreThan,
                        OracleDataGeneratorSR.ValidationMonthProperty, MaxAllowedMonth)));
            
            if (MaxMonth < MinAllowedMonth)
                result.Add(ValidationResult.CreateError(string.Format(
                        OracleDataGeneratorSR.ValidationMaxCannotBeLessThan,
                        OracleDataGeneratorSR.ValidationMonthProperty, MinAllowedMonth)));

            else if (MaxMonth > MaxAllowedMonth)
                result.Add(ValidationResult.CreateError(string.Format(
                        OracleDataGeneratorSR.ValidationMaxCannotBeMoreThan,
                        OracleDataGeneratorSR.ValidationMonthProperty, MaxAllowedMonth)));

            return result.Count > 0? result : GetValidateMinMax<YMInterval>();
        }
    }
}

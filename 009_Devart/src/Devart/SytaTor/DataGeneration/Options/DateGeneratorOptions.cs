/*
 * Holds the date range of date generators and keeps it date-only, adding a time of day only when a
 * subclass implements ITimeOptions. The IMinMaxValueOptions members present the range as single
 * DateTime values by joining or splitting date and time. GetValidateResults checks the range's
 * order and bounds.
 */
using System;
using System.Collections.Generic;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of dates: the dates' range (with the time of day of ITimeOptions when the
	/// subclass has it) from 1970-01-01 to today to start with.
	/// </summary>
	[Serializable]
	public class DateGeneratorOptions : DateGeneratorOptionsBase<DateTime>, IDateOptions, IMinMaxValueOptions
	{
		/// <summary>
		/// The lower default bound is fixed, while the upper default is read from DateTime.Today
		/// each time it is asked for.
		/// </summary>
		private static readonly DateTime defaultMinDate = new DateTime(1970, 1, 1);
		private DateTime minDate;
		private DateTime maxDate;

		public DateGeneratorOptions()
			: this(null, null)
		{
		}

		public DateGeneratorOptions(DgColumn column, DgSettings settings)
			: base(column, settings)
		{
			// Defaults are set through the properties, so the stored values are already date-only.
			MinDate = DefaultMinDate;
			MaxDate = DefaultMaxDate;
			IsRandomizeDate = true;
		}

		public DateTime MinDate
		{
			get
			{
				return minDate;
			}
			set
			{
				// Any time of day is dropped here; the time lives in ITimeOptions when a subclass
				// has it.
				minDate = value.Date;
			}
		}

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

		public DateTime MinAllowedDate => new DateTime(1, 1, 1);

		public DateTime MaxAllowedDate => new DateTime(9999, 12, 31);

		public DateTime DefaultMinDate => defaultMinDate;

		public DateTime DefaultMaxDate => DateTime.Today;

		public bool IsRandomizeDate { get; set; }

		object IMinMaxValueOptions.MinValue
		{
			get
			{
				// E.g. MinDate 2020-03-01 with MinTime 08:30 gives 2020-03-01 08:30; without
				// ITimeOptions the value is at midnight.
				return MinDate + ((this as ITimeOptions)?.MinTime ?? TimeSpan.Zero);
			}
			set
			{
				// Convert.ToDateTime returns DateTime.MinValue for null and throws for values it
				// can't convert; the time part is kept only when ITimeOptions is present.
				DateTime dateTime = Convert.ToDateTime(value);
				MinDate = dateTime.Date;
				var timeOptions = this as ITimeOptions;
				if (timeOptions != null)
				{
					timeOptions.MinTime = dateTime.TimeOfDay;
				}
			}
		}

		object IMinMaxValueOptions.MaxValue
		{
			get
			{
				return MaxDate + ((this as ITimeOptions)?.MaxTime ?? TimeSpan.Zero);
			}
			set
			{
				DateTime dateTime = Convert.ToDateTime(value);
				MaxDate = dateTime.Date;
				var timeOptions = this as ITimeOptions;
				if (timeOptions != null)
				{
					timeOptions.MaxTime = dateTime.TimeOfDay;
				}
			}
		}

		object IMinMaxValueOptions.MinAllowedValue => MinAllowedDate;

		/// <summary>
		/// Adds 23:59:59 so that a maximum with any time of day on 9999-12-31 stays within the
		/// allowed value.
		/// </summary>
		object IMinMaxValueOptions.MaxAllowedValue => MaxAllowedDate + new TimeSpan(23, 59, 59);

		/// <summary>
		/// The dates in order and within the allowed ones, besides the base's checks.
		/// </summary>
		protected override List<ValidationResult> GetValidateResults()
		{
			var results = base.GetValidateResults();
			// Order is checked only when the date is randomized, while the allowed-range checks
			// below always run.
			if (IsRandomizeDate && MinDate > MaxDate)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinLessOrEqualToMax));
			}
			if (MinDate < MinAllowedDate)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinCannotBeLessThanMinAllowed));
			}
			if (MaxDate > MaxAllowedDate)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMaxCannotBeMoreThanMaxAllowed));
			}
			return results;
		}
	}
}

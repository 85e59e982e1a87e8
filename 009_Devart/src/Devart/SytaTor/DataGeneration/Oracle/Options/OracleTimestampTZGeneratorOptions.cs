using System;
using System.Xml.Serialization;
using Devart.ComponentModel.Runtime;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Extentions;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// This adds a whole-hour time zone offset to each timestamp bound.
	/// </summary>
	[Serializable]
	public class OracleTimestampTZGeneratorOptions : OracleTimestampGeneratorOptions, ITimeZoneOptions, IMinMaxValueOptions
	{
		/// <summary>
		/// Initializes a new instance of the OracleTimestampTZGeneratorOptions class. 
		/// </summary>
		/// <remarks>This constructor is used for debug purpose. New instance with default values is created</remarks>
		public OracleTimestampTZGeneratorOptions()
			: this(null, null)
		{
		}

		public OracleTimestampTZGeneratorOptions(DgColumn column, DgSettings settings)
			: base(column, settings)
		{
			// The time zone limits are not set here; Assign fills in their defaults.
			IsRandomizeZone = true;
		}

		/// <summary>
		/// Gets or sets a value that specifies the minimum value for the range of time zone values to be generated.
		/// </summary>
		/// <value>The minimum value for the range of time zone values to be generated. This property return -5 by default.</value>
		/// <remarks>The MinTimeZone property specifies the minimum value for the range of time zone values to be generated. It can be used to form values for the generated values for columns of TIMESTAMPTZ type.</remarks>
		public int MinTimeZone { get; set; }

		/// <summary>
		/// Gets or sets a value that specifies the maximum value for the range of time zone values to be generated.
		/// </summary>
		/// <value>The maximum value for the range of time zone values to be generated. This property return 5 by default.</value>
		/// <remarks>The MaxTimeZone property specifies the maximum value for the range of time zone values to be generated. It can be used to form values for the generated values for columns of TIMESTAMPTZ type.</remarks>
		public int MaxTimeZone { get; set; }
		/// <summary>
		/// Gets the minimum default time zone.
		/// </summary>
		/// <value>The default minimum time zone equal to the value that represents -5 by default.</value>
		public int DefaultMinTimeZone
		{
			get
			{
				return -5;
			}
		}

		/// <summary>
		/// Gets the maximum default time zone.
		/// </summary>
		/// <value>The default maximum time zone equal to the value that represents 5 by default.</value>
		public int DefaultMaxTimeZone
		{
			get
			{
				return 5;
			}
		}
		/// <summary>
		/// Gets the minimum allowed value for the time zone part of an instance of the DateTimeOffset class.
		/// </summary>
		/// <value>The minimum allowed value for the time zone part of an instance of the DateTimeOffset class.</value>
		/// <remarks>This property returns -12 that can be stored in the column of TIMESTAMPTZ type by default. </remarks>
		public int MinAllowedTimeZone
		{
			get
			{
				return -12;
			}
		}

		/// <summary>
		/// Gets the maximum allowed value for the time zone part of an instance of the DateTimeOffset class.
		/// </summary>
		/// <value>The maximum allowed value for the time zone part of an instance of the DateTimeOffset class.</value>
		/// <remarks>This property returns 12 that can be stored in the column of TIMESTAMPTZ type by default. </remarks>
		public int MaxAllowedTimeZone
		{
			get
			{
				return 12;
			}
		}
		/// <summary>
		/// Gets or sets a value that indicates whether the time zone is randomized.
		/// </summary>
		/// <value><b>true</b> if the time zone is randomized; otherwise, <b>false</b>.</value>
		public bool IsRandomizeZone { get; set; }

		/// <summary>
		/// Gets or sets the minimum date, time and time zone value to be generated.
		/// </summary>
		/// <value>The minimum date, time and time zone value to be generated.</value>
		object IMinMaxValueOptions.MinValue
		{
			get
			{
				// TimeSpan.FromHours turns whole-hour zones into offsets. For example, -5 becomes
				// -05:00. Outside ±14 hours, DateTimeOffset throws.
				return new DateTimeOffset(MinDate.Year, MinDate.Month, MinDate.Day, MinTime.Hours, MinTime.Minutes, MinTime.Seconds, (int)MinFraction, TimeSpan.FromHours(MinTimeZone));
			}
			set
			{
				if (value is DateTimeOffset)
				{
					var dtoValue = (DateTimeOffset)value;
					MinDate = dtoValue.Date;
					MinTime = DateTimeExtensions.SetMilliseconds(dtoValue.TimeOfDay, 0);
					MinFraction = dtoValue.Millisecond;
					// Only Offset.Hours is kept, so an offset of +05:30 is stored as 5.
					MinTimeZone = dtoValue.Offset.Hours;
				}
				else if (value is DateTime)
				{
					var datetimeValue = (DateTime)value;
					MinDate = datetimeValue.Date;
					MinTime = DateTimeExtensions.SetMilliseconds(datetimeValue.TimeOfDay, 0);
					// A plain DateTime leaves MinTimeZone unchanged.
					MinFraction = datetimeValue.Millisecond;
				}
				else
				{
					// Any value other than DateTime or DateTimeOffset is rejected here, unlike the
					// base, which converts it.
					throw new ArgumentException("Invalid parameter");
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum date, time and time zone value to be generated.
		/// </summary>
		/// <value>The maximum date, time and time zone value to be generated.</value>
		object IMinMaxValueOptions.MaxValue
		{
			get
			{
				return new DateTimeOffset(MaxDate.Year, MaxDate.Month, MaxDate.Day, MaxTime.Hours, MaxTime.Minutes, MaxTime.Seconds, (int)MaxFraction, TimeSpan.FromHours(MaxTimeZone));
			}
			set
			{
				if (value is DateTimeOffset)
				{
					var dtoValue = (DateTimeOffset)value;
					MaxDate = dtoValue.Date;
					MaxTime = DateTimeExtensions.SetMilliseconds(dtoValue.TimeOfDay, 0);
					MaxFraction = dtoValue.Millisecond;
					// The minutes of the offset are dropped, as in MinValue.
					MaxTimeZone= dtoValue.Offset.Hours;
				}
				else if (value is DateTime)
				{
					var datetimeValue = (DateTime)value;
					MaxDate = datetimeValue.Date;
					MaxTime = DateTimeExtensions.SetMilliseconds(datetimeValue.TimeOfDay, 0);
					MaxFraction = datetimeValue.Millisecond;
				}
				else
				{
					throw new ArgumentException("Invalid parameter");
				}
			}
		}

		/// <summary>
		/// Gets the minimum allowed value, that can be stored in a column of current type.
		/// </summary>
		/// <value>The minimum allowed <see cref="T:System.DateTimeOffset" /> value.</value>
		object IMinMaxValueOptions.MinAllowedValue
		{
			get
			{
				return DateTimeOffset.MinValue;
			}
		}

		/// <summary>
		/// Gets the maximum allowed value, that can be stored in a column of current type.
		/// </summary>
		/// <value>The maximum allowed <see cref="T:System.DateTimeOffset" /> value.</value>
		object IMinMaxValueOptions.MaxAllowedValue
		{
			get
			{
				return DateTimeOffset.MaxValue;
			}
		}

		/// <summary>
		/// Sets this instance of generator options to the specified column settings.
		/// </summary>
		/// <param name="column">The instance of the DgColumn class to get settings.</param>
		/// <param name="settings">The instance of the DgSettings class to get additional settings.</param>
		public override void Assign(DgColumn column, DgSettings settings)
		{
			// The zone defaults are set before base.Assign, so any later reset in the base chain
			// sees them already in place.
			MinTimeZone = DefaultMinTimeZone;
			MaxTimeZone = DefaultMaxTimeZone;
			base.Assign(column, settings);
		}

		/// <summary>
		/// Gets the validate results.
		/// </summary>
		/// <returns>A List of ValidationResult values which represent validation results.</returns>
		protected override System.Collections.Generic.List<ValidationResult> GetValidateResults()
		{
			var results = base.GetValidateResults();
			if (results != null && results.Count > 0)
			{
				return results;
			}
			results = new System.Collections.Generic.List<ValidationResult>();
			// Zone order is checked only when the base reported no errors.
			if (IsRandomizeZone && MinTimeZone > MaxTimeZone)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinLessOrEqualToMax));
			}
			return results;
		}
	}
}

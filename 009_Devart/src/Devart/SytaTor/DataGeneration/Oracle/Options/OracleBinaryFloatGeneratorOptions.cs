using System;
using System.Xml.Serialization;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for generation of a floating point numbers for Oracle database.
	/// </summary>
	/// <remarks>An instance of the OracleBinaryFloatGeneratorOptions class is used to set options for the generation of a floating point numbers for Oracle database. There are various options, including minimum and maximum limits for this set of values.</remarks>
	[Serializable]
	public class OracleBinaryFloatGeneratorOptions : RealGeneratorOptions
	{		
		/// <summary>
		/// Initializes a new instance of the OracleBinaryFloatGeneratorOptions class. 
		/// </summary>
		/// <remarks>This constructor is used for debug purpose. New instance with default values is created</remarks>
		public OracleBinaryFloatGeneratorOptions() : this(null, null)
		{

		}

		/// <summary>
		/// Initializes a new instance of the OracleBinaryFloatGeneratorOptions class with the specified column and setting.
		/// </summary>
		/// <param name="column">The concrete column used in data generation process.</param>
		/// <param name="settings">The concrete settings.</param>
		public OracleBinaryFloatGeneratorOptions(DgColumn column, DgSettings settings) : base(column, settings)
		{
			// Truncating the default range to whole numbers keeps the starting limits integral;
			// Convert.ToSingle then narrows them to the column's single-precision type.
			MinValue = Convert.ToSingle(Math.Truncate(DefaultMinValue));
			MaxValue = Convert.ToSingle(Math.Truncate(DefaultMaxValue));
			// The increment is set as a Single so that it matches the type of MinValue and
			// MaxValue.
			Increment = (Single) 1;
		}

		/// <summary>
		/// Gets or sets a value that indicates the scale of generated values in the fractional part of float point number.
		/// </summary>
		/// <value>The scale of generated values in the fractional part of float point number. Default value is 2.</value>
		/// <remarks>The Scale property treats no more than 2 digits after the decimal point.</remarks>
		public override int Scale
		{
			get
			{
				// Scale is fixed: the setter discards any value, so deserialized or user-set
				// scales never change the two-digit fractional part.
				return 2;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates the precision of generated float point numbers.
		/// </summary>
		/// <value>The precision of generated float point numbers., Default value is 7.</value>
		/// <remarks>The Precision property treats no more than 7 digits in generated float point numbers.</remarks>
		public override int Precision
		{
			get
			{
				// Precision is fixed at 7 and the setter ignores input, so it cannot be widened
				// from the column or from settings.
				return 7;
			}
			set
			{
			}
		}
	}
}

using System;
using System.Xml.Serialization;
using Devart.ComponentModel.Runtime;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Extentions;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for generation of a floating point numbers for Oracle database.
	/// </summary>
	/// <remarks>An instance of the OracleFloatGeneratorOptions class is used to set options for the generation of a floating point numbers for Oracle database. There are various options, including minimum and maximum limits for this set of values.</remarks>
	[Serializable]
	public class OracleFloatGeneratorOptions : DecimalGeneratorOptions
	{
		/// <summary>
		/// Initializes a new instance of the OracleFloatGeneratorOptions class. 
		/// </summary>
		public OracleFloatGeneratorOptions()
		{

		}

		/// <summary>
		/// Initializes a new instance of the OracleFloatGeneratorOptions class with the specified column and setting.
		/// </summary>
		/// <param name="column">The concrete column used in data generation process.</param>
		/// <param name="settings">The concrete settings.</param>
		public OracleFloatGeneratorOptions(DgColumn column, DgSettings settings)
			: base(column, settings)
		{
			// Precision is set before MinValue and MaxValue, because the defaults may depend on
			// it.
			if (column != null)
			{
				SetPrecision(column.DataType.Precision);
			}
			MinValue = Math.Truncate(DefaultMinValue);
			MaxValue = Math.Truncate(DefaultMaxValue);
		}

		#region Properties

		/// <summary>
		/// Gets or sets the scale of generated data.
		/// </summary>
		/// <value>The scale of generated data.</value>
		/// <remarks>The value for this property setted to <i>zero</i>.</remarks>
		[XmlIgnore]
		public override int Scale
		{
			get
			{
				// FLOAT values are generated with no fractional digits; the setter ignores input.
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the precision of generated data.
		/// </summary>
		/// <value>The precision of generated data.</value>
		/// <remarks>The value for this property depend on supported max and min values for FLOAT datatype.</remarks>
		[XmlIgnore]
		public override int Precision
		{
			get
			{
				return precision;
			}
			set
			{
				// The setter only takes effect while precision is still 0; after that, the
				// column-derived value wins.
				if (precision == 0)
					SetPrecision(value);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets this instance of generator options to the specified column settings.
		/// </summary>
		/// <param name="column">The instance of the DgColumn class to get settings.</param>
		/// <param name="settings">The instance of the DgSettings class to get additional settings.</param>
		public override void Assign(DgColumn column, DgSettings settings)
		{
			if (column != null)
			{
				SetPrecision(column.DataType.Precision);
			}
			base.Assign(column, settings);
		}

		// https://docs.oracle.com/cd/E18283_01/server.112/e17118/sql_elements001.htm#sthref285 - Specifying FLOAT(2) (The precision p can range from 1 to 126)
		private void SetPrecision(int? value)
		{
			if (value != null)
			{
				// Binary precision is converted to decimal digits using log10(2) ≈ 0.30103. For
				// example, FLOAT(126) gives ceil(37.93) = 38, which is capped at 26, and FLOAT(2)
				// gives 1.
				int convertedValue = ((int)Math.Ceiling(((double)value * 0.30103)));
				precision = convertedValue > 26 ? 26 : convertedValue;
				return;
			}
			// When the column has no precision, 10 digits are used.
			precision = 10;
		}

		#endregion
	}
}

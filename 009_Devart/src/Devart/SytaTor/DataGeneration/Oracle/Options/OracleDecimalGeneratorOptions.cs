using System;
using System.Xml.Serialization;
using Devart.ComponentModel.Runtime;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Extentions;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for generation of a decimal data for Oracle database.
	/// </summary>
	/// <remarks>An instance of the OracleDecimalGeneratorOptions class is used to set options for the generation of a floating decimal point numbers for Oracle database. There are various options, including minimum and maximum limits for this set of values.</remarks>
	[Serializable]
	public class OracleDecimalGeneratorOptions : DecimalGeneratorOptions
	{

		/// <summary>
		/// Initializes a new instance of the OracleDecimalGeneratorOptions class. 
		/// </summary>
		public OracleDecimalGeneratorOptions()
		{
		}

		/// <summary>
		/// Initializes a new instance of the OracleDecimalGeneratorOptions class with the specified column and setting.
		/// </summary>
		/// <param name="column">The concrete column used in data generation process.</param>
		/// <param name="settings">The concrete settings.</param>
		public OracleDecimalGeneratorOptions(DgColumn column, DgSettings settings)
			: base(column, settings)
		{
			// Starting limits are truncated to whole numbers.
			MinValue = Math.Truncate(DefaultMinValue);
			MaxValue = Math.Truncate(DefaultMaxValue);
		}
		#region Properties

		/// <summary>
		/// Gets the minimum allowed value in generated decimal place data for current column.
		/// </summary>
		/// <value>The minimum allowed value in generated decimal place data for current column.</value>
		/// <remarks>This property returns <b>negative</b> <see cref="T:System.Math.Truncate(System.Single)" /> value that can be stored in the column of Decimal type by default. If <b>Scale</b> is set to 0 value <see cref="T:System.Decimal.MinValue" /> is returned.</remarks>
		/// <remarks>Setting the Scale property in line with setting invokes the recalculation of allowed ranges for <b>MinValue</b>.</remarks>
		public override decimal MinAllowedValue
		{
			get
			{
				// With no data type yet (before Assign), the widest decimal with all 96 bits set
				// is returned, negated here.
				if (DataType == null)
					return new Decimal(-1, -1, -1, true, 0);
				// For a non-zero scale, the limit is the column's: the smallest number of its
				// precision and scale.
				return Scale != 0 || Scale == Precision ? MathHelper.GetMinDecimal(Unsigned, precision, Scale) : base.MinAllowedValue;
			}
		}

		/// <summary>
		/// Gets the maximum allowed value in generated decimal place data for current column.
		/// </summary>
		/// <value>The maximum allowed value in generated decimal place data for current column.</value>
		/// <remarks>This property returns Math.Truncate(Single) value that can be stored in the column of Decimal type by default. If Scale is set to 0 value <see cref="T:System.Decimal.MaxValue" /> is returned.</remarks>
		/// <remarks>Setting the Scale property in line with setting invokes the recalculation of allowed ranges for <b>MinValue</b>.</remarks>
		public override decimal MaxAllowedValue
		{
			get
			{
				// With no data type yet, the largest decimal with all 96 bits set is returned.
				if (DataType == null)
					return new Decimal(-1, -1, -1, false, 0);
				// This mirrors MinAllowedValue.
				return Scale != 0 || Scale == Precision ? MathHelper.GetMaxDecimal(precision, Scale) : base.MaxAllowedValue;
			}
		}

		/// <summary>
		/// Gets the validate results.
		/// </summary>
		/// <returns>A List of ValidationResult values which represent validation results.</returns>
		protected override System.Collections.Generic.List<ValidationResult> GetValidateResults()
		{
			// Min/max range errors are reported alone; the precision check runs only when the
			// range is valid.
			var results = GetValidateMinMax<Decimal>();
			if (results != null && results.Count > 0)
			{
				return results;
			}
			results = new System.Collections.Generic.List<ValidationResult>();
			// Precisions above 26 digits are rejected.
			if (Precision > 26)
			{
				results.Add(ValidationResult.CreateError(string.Format(DataGeneratorSR.ValidationThePrecisionCannonBeMoreThan, 26)));
			}
			return results;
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
			// DataType must be set before SetPrecisionScale, because the transform helper reads
			// it.
			DataType = column.DataType;
			SetPrecisionScale(column);
			base.Assign(column, settings);
		}

		internal int PrecisionForTransform { get; private set; }
		internal int ScaleForTransform { get; private set; }

		[XmlIgnore]
		public DgColumnType DataType { get; private set; }

		protected override void SetPrecisionScale(DgColumn column)
		{
			base.SetPrecisionScale(column);
			// Unsupported columns keep the base precision and scale, and the transform values stay
			// at 0.
			if (column.Supported)
			{
				// Prepare runs before GetPrecisionScale, which reads the DataType prepared here.
				OracleDecimalTransformHelper.Prepare(this);
				int precisionForTransform, scaleForTransform;
				OracleDecimalTransformHelper.GetPrecisionScale(DataType, out precisionForTransform, out scaleForTransform);
				PrecisionForTransform = precisionForTransform;
				ScaleForTransform = scaleForTransform;
			}
		}

		#endregion
	}
}

/*
 * Generates Oracle NUMBER values by taking the random, sequential and boundary values of the
 * decimal generator and passing each through Db2Utils.CorrectDecimalValueByPrecisionAndScale to
 * fit the column's precision and scale. A sequential run starts at the corrected minimum when
 * Increment is zero or positive, and at the corrected maximum otherwise. It then steps by
 * Increment until a value passes the opposite bound. GetDefaultSequentialValue is the only place
 * that fills minValue and maxValue, so IsSequentialOverflowed depends on it having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[DgMatchPattern(Table = @".*", Column = @".*", Priority = 1)]
	[DgOptionsType(typeof(OracleDecimalGeneratorOptions))]
	[DgOptionView(typeof(OracleNumericGeneratorView))]
	[DgGeneratedType("NUMBER")]
	[Guid("827E8DEA-980E-45F7-AB85-0CA310999AC7")]
	[DgInfo(Name = "GeneratorNameNumber", ResourceSource = typeof(OracleDataGeneratorSR), Description = "GeneratorDescriptionNumber", IsBaseGenerator = true)]
	public class OracleNumericGenerator : DecimalGenerator {
		OracleDecimalGeneratorOptions numberOptions;
		/// <summary>
		/// Converted once in the constructor from the options' Increment, and not reread after
		/// that.
		/// </summary>
		decimal Increment;
		/// <summary>
		/// Both bounds keep their default of zero until GetDefaultSequentialValue stores the
		/// corrected option bounds.
		/// </summary>
		decimal minValue;
		decimal maxValue;
		public OracleNumericGenerator(IGeneratorOptions options) : base(options) {
			numberOptions = (OracleDecimalGeneratorOptions)options;
			Increment = Convert.ToDecimal(numberOptions.Increment);
		}
		/// <summary>
		/// Random values are corrected against the whole options object, while the sequential and
		/// boundary paths pass only its DataType.
		/// </summary>
		protected override decimal GenerateNextRandom(IDgContext context) {
			decimal num = base.GenerateNextRandom(context);
			return Db2Utils.CorrectDecimalValueByPrecisionAndScale(num, (OracleDecimalGeneratorOptions)numberOptions);
		}
		/// <summary>
		/// If the constructor left numberOptions null, it is reloaded from the base options field.
		/// A negative scale, or a scale greater than the precision, reports the bounds as not
		/// equivalent without asking the base.
		/// </summary>
		protected override bool IsMinMaxEquivalent(out decimal value) {
			if(numberOptions == null)
				this.numberOptions = (OracleDecimalGeneratorOptions)options;
			if(numberOptions.Scale < 0 || numberOptions.Precision < numberOptions.Scale) {
				value = default(decimal);
				return false;
			}
			return base.IsMinMaxEquivalent(out value);
		}
		/// <summary>
		/// The step is added to the last value without any precision correction. For example, last
		/// value 10 with Increment 2.5 gives 12.5, and with Increment -1 it gives 9.
		/// </summary>
		protected override decimal TryGenerateNextSequential() {
			return LastGeneratedValue + Increment;
		}
		protected override decimal GetDefaultSequentialValue() {
			this.minValue = Db2Utils.CorrectDecimalValueByPrecisionAndScale(((NumericGeneratorOptions<decimal>)options).MinValue, this.numberOptions.DataType);
			this.maxValue = Db2Utils.CorrectDecimalValueByPrecisionAndScale(((NumericGeneratorOptions<decimal>)options).MaxValue, this.numberOptions.DataType);
			// A zero increment counts as ascending, so the sequence starts at minValue.
			if(Increment >= 0)
				return minValue;
			else
				return maxValue;
		}
		/// <summary>
		/// An ascending run stops once it passes maxValue. A descending run stops once it falls
		/// below minValue.
		/// </summary>
		protected override bool IsSequentialOverflowed(decimal newGeneratedValue) {
			if(Increment >= 0)
				return newGeneratedValue > maxValue;
			else
				return newGeneratedValue < minValue;
		}
		/// <summary>
		/// Each obligatory boundary value from the base is corrected in place in the list that is
		/// returned.
		/// </summary>
		protected override List<decimal> GenerateObligatoryBoundaryValues() {
			List<decimal> list = base.GenerateObligatoryBoundaryValues();
			for(int i = 0; i < list.Count; i++)
				list[i] = Db2Utils.CorrectDecimalValueByPrecisionAndScale(list[i], this.numberOptions.DataType);
			return list;
		}
		/// <summary>
		/// Supplemental boundary values get the same in-place precision and scale correction.
		/// </summary>
		protected override List<decimal> GenerateSupplementalBoundaryValues() {
			List<decimal> list = base.GenerateSupplementalBoundaryValues();
			for(int i = 0; i < list.Count; i++)
				list[i] = Db2Utils.CorrectDecimalValueByPrecisionAndScale(list[i], this.numberOptions.DataType);
			return list;
		}
	}
}

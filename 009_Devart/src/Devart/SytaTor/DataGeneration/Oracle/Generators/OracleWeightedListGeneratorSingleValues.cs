/*
 * Adapts the weighted-list single-values generator to a wide range of Oracle column types, using
 * the weighted-list view and the nested-values view model. The base picks each value. Columns
 * whose data type name is NUMBER, DECIMAL, FLOAT or INTEGER have that value cast to decimal and
 * corrected to precision and scale against the options. Every other column gets the picked value
 * unchanged.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.DataGeneration.Views;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("VARCHAR2")]
	[DgMatchPattern(Table = @".*", Column = @".*", Priority = 0)]
	[DgOptionView(typeof(WeightedListView), ViewModelType = typeof(WeightedListNestedValuesViewModel))]
	[DgGeneratedType("TIMESTAMP WITH TIME ZONE")]
	[DgGeneratedType("XMLTYPE")]
	[DgGeneratedType("RAW")]
	[DgGeneratedType("BLOB")]
	[DgGeneratedType("LONG RAW")]
	[DgGeneratedType("BINARY_DOUBLE")]
	[DgGeneratedType("DATE")]
	[DgGeneratedType("TIMESTAMP")]
	[DgGeneratedType("NUMBER")]
	[DgGeneratedType("FLOAT")]
	[DgGeneratedType("BINARY_FLOAT")]
	[DgGeneratedType("TIMESTAMP WITH LOCAL TIME ZONE")]
	[DgGeneratedType("INTERVAL DAY TO SECOND")]
	[DgGeneratedType("INTERVAL YEAR TO MONTH")]
	[DgGeneratedType("NVARCHAR2")]
	[DgOptionsType(typeof(OracleWeightedListGeneratorSingleValuesOptions))]
	[Guid("D68B0B5F-CB14-491B-921C-12335B94269C")]
	public class OracleWeightedListGeneratorSingleValues : WeightedListGeneratorSingleValues {
		public OracleWeightedListGeneratorSingleValues(IGeneratorOptions options) : base(options) {
		}
		/// <summary>
		/// The options are recast from base.Options on each call, so the options object must be the
		/// Oracle single-values type.
		/// </summary>
		protected override object GenerateNextRandom(IDgContext context) {
			OracleWeightedListGeneratorSingleValuesOptions options = (OracleWeightedListGeneratorSingleValuesOptions)base.Options;
			object value = base.GenerateNextRandom(context);
			// Matching ignores case. For these numeric names the base must return a boxed decimal,
			// because unboxing to decimal rejects other boxed number types and null.
			if(string.Equals(
				options.ColumnDataTypeName,
				"NUMBER",
				StringComparison.OrdinalIgnoreCase) ||
				string.Equals(
				options.ColumnDataTypeName,
				"DECIMAL",
				StringComparison.OrdinalIgnoreCase) ||
				string.Equals(
				options.ColumnDataTypeName,
				"FLOAT",
				StringComparison.OrdinalIgnoreCase) ||
				string.Equals(
				options.ColumnDataTypeName,
				"INTEGER",
				StringComparison.OrdinalIgnoreCase))
				return Db2Utils.CorrectDecimalValueByPrecisionAndScale((decimal)value, options);
			// Any other type name, including null, returns the base value here without correction.
			return value;
		}
	}
}

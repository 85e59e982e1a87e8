/*
 * Adapts the weighted-list regular-expression generator to Oracle columns. When the column type's
 * name is NUMBER, DECIMAL, FLOAT or INTEGER, the value from the base is turned into
 * invariant-culture text, parsed back as a decimal and fitted to precision and scale by
 * Db2Utils.CorrectDecimalValueByPrecisionAndScale. The other variants read ColumnDataTypeName and
 * cast; this one reads ColumnType.Name and parses, so output that cannot be parsed passes through
 * unchanged.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Views;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[DgOptionsType(typeof(OracleWeightedListGeneratorRegexValuesOptions))]
	[DgGeneratedType("BLOB")]
	[Guid("45BFFEA7-B9CB-4137-8429-E30ADA19D16D")]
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
	[DgGeneratedType("RAW")]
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
	public class OracleWeightedListGeneratorRegexValues : WeightedListGeneratorRegexValues {
		public OracleWeightedListGeneratorRegexValues(IGeneratorOptions options) : base(options) {
		}
		protected override object GenerateNextRandom(IDgContext context) {
			OracleWeightedListGeneratorRegexValuesOptions options = (OracleWeightedListGeneratorRegexValuesOptions)base.Options;
			object value = base.GenerateNextRandom(context);
			// ColumnType must be non-null here, because its Name is read directly. The comparison
			// ignores case.
			if(string.Equals(
				options.ColumnType.Name,
				"NUMBER",
				StringComparison.OrdinalIgnoreCase) ||
				string.Equals(
				options.ColumnType.Name,
				"DECIMAL",
				StringComparison.OrdinalIgnoreCase) ||
				string.Equals(
				options.ColumnType.Name,
				"FLOAT",
				StringComparison.OrdinalIgnoreCase) ||
				string.Equals(
				options.ColumnType.Name,
				"INTEGER",
				StringComparison.OrdinalIgnoreCase)) {
				decimal result;
				// NumberStyles.Number allows surrounding white space, a leading or trailing sign,
				// a decimal point and thousands separators, but no exponent. So "1,234.5" parses
				// to 1234.5, while "1E3" fails and the raw value is returned. A null value
				// converts to an empty string, which also fails and returns null.
				if(!decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out result))
					return value;
				// Correction is given ColumnType, not the whole options object that the nested and
				// single-value variants pass.
				return Db2Utils.CorrectDecimalValueByPrecisionAndScale(result, options.ColumnType);
			}
			// Non-numeric column types keep the base value as it is.
			return value;
		}
	}
}

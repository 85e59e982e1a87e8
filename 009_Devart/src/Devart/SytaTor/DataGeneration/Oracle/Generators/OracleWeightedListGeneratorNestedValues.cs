/*
 * Adapts the weighted-list generator with nested values to many Oracle column types, using the
 * weighted-list view and the nested-values view model. The base picks each value. If the column's
 * data type name is NUMBER, DECIMAL, FLOAT or INTEGER, that value is cast to decimal and fitted to
 * precision and scale by Db2Utils.CorrectDecimalValueByPrecisionAndScale. Every other type gets
 * the base value unchanged.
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
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("VARCHAR2")]
	[DgGeneratedType("INTERVAL YEAR TO MONTH")]
	[DgGeneratedType("INTERVAL DAY TO SECOND")]
	[DgGeneratedType("NVARCHAR2")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("XMLTYPE")]
	[DgMatchPattern(Table = @".*", Column = @".*", Priority = 0)]
	[DgGeneratedType("BLOB")]
	[DgGeneratedType("LONG RAW")]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("NCLOB")]
	[DgOptionsType(typeof(OracleWeightedListGeneratorNestedValuesOptions))]
	[DgOptionView(typeof(WeightedListView), ViewModelType = typeof(WeightedListNestedValuesViewModel))]
	[DgGeneratedType("RAW")]
	[DgGeneratedType("FLOAT")]
	[DgGeneratedType("BINARY_FLOAT")]
	[DgGeneratedType("NUMBER")]
	[Guid("D53D6C0F-C7D9-48F8-B8E7-6B1609460357")]
	[DgGeneratedType("TIMESTAMP WITH LOCAL TIME ZONE")]
	[DgGeneratedType("TIMESTAMP WITH TIME ZONE")]
	[DgGeneratedType("TIMESTAMP")]
	[DgGeneratedType("BINARY_DOUBLE")]
	[DgGeneratedType("DATE")]
	public class OracleWeightedListGeneratorNestedValues : WeightedListGeneratorNestedValues {
		public OracleWeightedListGeneratorNestedValues(IGeneratorOptions options)
			: base(options) {
		}
		/// <summary>
		/// The options are cast from base.Options on every call, so they must be the Oracle
		/// nested-values options type.
		/// </summary>
		protected override object GenerateNextRandom(IDgContext context) {
			OracleWeightedListGeneratorNestedValuesOptions options = (OracleWeightedListGeneratorNestedValuesOptions)base.Options;
			object value = base.GenerateNextRandom(context);
			// The name comparison ignores case, so "number" also takes the decimal path. For these
			// four type names the base must return a boxed decimal, because the unboxing cast
			// accepts no other type.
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
			// Non-numeric type names fall through here. So does a null name, because the static
			// string.Equals returns false for it.
			return value;
		}
	}
}

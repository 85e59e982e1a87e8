/*
 * Registers the weighted-list range-values generator for Oracle numeric, binary floating-point,
 * date, timestamp and interval columns. It uses the weighted-list view with the nested-values view
 * model. Unlike the nested, regex and single-value variants, it applies no precision or scale
 * correction to what the base produces.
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
	[DgGeneratedType("NUMBER")]
	[DgGeneratedType("FLOAT")]
	[DgOptionsType(typeof(OracleWeightedListGeneratorRangeValuesOptions))]
	[Guid("C1D166ED-FC58-4B0E-A7B8-F510DDC2A12A")]
	[DgGeneratedType("TIMESTAMP WITH TIME ZONE")]
	[DgGeneratedType("INTERVAL DAY TO SECOND")]
	[DgGeneratedType("BINARY_DOUBLE")]
	[DgGeneratedType("BINARY_FLOAT")]
	[DgGeneratedType("DATE")]
	[DgGeneratedType("TIMESTAMP WITH LOCAL TIME ZONE")]
	[DgGeneratedType("TIMESTAMP")]
	[DgGeneratedType("INTERVAL YEAR TO MONTH")]
	[DgMatchPattern(Table = @".*", Column = @".*", Priority = 0)]
	[DgOptionView(typeof(WeightedListView), ViewModelType = typeof(WeightedListNestedValuesViewModel))]
	public class OracleWeightedListGeneratorRangeValues : WeightedListGeneratorRangeValues {
		/// <summary>
		/// Only forwards the options, so range handling comes entirely from the base class.
		/// </summary>
		public OracleWeightedListGeneratorRangeValues(IGeneratorOptions options)
			: base(options) {
		}
	}

}

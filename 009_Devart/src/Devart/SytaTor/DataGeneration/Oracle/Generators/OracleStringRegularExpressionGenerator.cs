/*
 * Registers the base regular-expression generator for Oracle character and large-object column
 * types (CHAR, NCHAR, VARCHAR, VARCHAR2, NVARCHAR2, CLOB, NCLOB, LONG) with Oracle-specific
 * options. It adds no behaviour of its own and passes its options straight to the base.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[DgOptionsType(typeof(OracleRegularExpressionGeneratorOptions))]
	[DgGeneratedType("LONG")]
	[Guid("E781F50E-0C3E-4D03-84EF-2EA4EF6C1827")]
	[DgMatchPattern(Table = @".*", Column = @".*", Priority = 1)]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("NVARCHAR2")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("VARCHAR2")]
	public class OracleStringRegularExpressionGenerator : RegularExpressionGenerator {
		public OracleStringRegularExpressionGenerator(IGeneratorOptions options) : base(options) {
		}
	}
}

/*
 * Registers the base text-file generator for Oracle character and large-object column types, at
 * match priority 0 for any table and column. It adds no logic beyond forwarding its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[DgOptionsType(typeof(OracleTextFileGeneratorOptions))]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("NVARCHAR2")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("NCHAR")]
	[Guid("a0ad398f-4bd9-4506-bcbd-fa645e45b533")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("VARCHAR2")]
	public class OracleTextFileGenerator : TextFileGenerator {
		/// <summary>
		/// The parameter is typed as the general TextFileGeneratorOptions, while the attribute
		/// names OracleTextFileGeneratorOptions.
		/// </summary>
		public OracleTextFileGenerator(TextFileGeneratorOptions options)
			: base(options) {
		}
	}
}

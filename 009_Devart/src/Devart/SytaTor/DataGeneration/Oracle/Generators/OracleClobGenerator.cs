/*
 * Registers StringGenerator, unchanged, as the single generator for Oracle CLOB, LONG and NCLOB
 * columns. Its table and column patterns of .* carry priority 0, a smaller value than the 1 on the
 * binary and numeric generators. The attributes also bind the string settings view and its view
 * model for editing its options.
 */
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Views;
using Devart.SytaTor.Oracle;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("b63cc97b-7a5d-4837-aee3-9a48f36ba60b")]
	[DgInfo(IsBaseGenerator = true, ResourceSource = typeof(OracleDataGeneratorSR), Name = "GeneratorNameString", Description = "GeneratorDescriptionString")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("NCLOB")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[DgOptionsType(typeof(OracleClobGeneratorOptions))]
	[DgOptionView(typeof(StringGeneratorSettingsView), ViewModelType = typeof(StringOptionsViewModel))]
	public class OracleClobGenerator : StringGenerator
	{
		public OracleClobGenerator(IGeneratorOptions options)
			: base(options)
		{ }
	}
}

/*
 * Registers RealGenerator, unchanged, as the generator for Oracle BINARY_FLOAT columns. The
 * attributes give it localized name and description keys, table and column match patterns of .* at
 * priority 1, and its own options class.
 */
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.Oracle;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("E29D47E5-BF9F-4F2F-88D6-B6B2D092E0CC")]
	[DgInfo(IsBaseGenerator = true, ResourceSource = typeof(OracleDataGeneratorSR), Name = "GeneratorNameBinaryFloat", Description = "GeneratorDescriptionBinaryFloat")]
	[DgGeneratedType("BINARY_FLOAT")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[DgOptionsType(typeof(OracleBinaryFloatGeneratorOptions))]
	public class OracleBinaryFloatGenerator : RealGenerator
	{
		public OracleBinaryFloatGenerator(IGeneratorOptions options)
			: base(options)
		{ }
	}
}

/*
 * Registers FloatGenerator, unchanged, as the generator for Oracle BINARY_DOUBLE columns. The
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
	[Guid("558200C1-15A1-40B9-9504-8DB69AA7B16D")]
	[DgInfo(IsBaseGenerator = true, ResourceSource = typeof(OracleDataGeneratorSR), Name = "GeneratorNameBinaryDouble", Description = "GeneratorDescriptionBinaryDouble")]
	[DgGeneratedType("BINARY_DOUBLE")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[DgOptionsType(typeof(OracleBinaryDoubleGeneratorOptions))]
	public class OracleBinaryDoubleGenerator : FloatGenerator
	{
		public OracleBinaryDoubleGenerator(IGeneratorOptions options)
			: base(options)
		{ }
	}
}

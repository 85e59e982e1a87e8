/*
 * Registers BinaryGenerator, unchanged, as the generator for Oracle RAW columns. The attributes
 * give it localized name and description keys, table and column match patterns of .* at priority
 * 1, and its own options class.
 */
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("8F9942B6-6643-415E-BF8E-B85C555E3313")]
	[DgInfo(IsBaseGenerator = true, ResourceSource = typeof(OracleDataGeneratorSR), Name = "GeneratorNameBinary", Description = "GeneratorDescriptionBinary")]
	[DgGeneratedType("RAW")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[DgOptionsType(typeof(OracleBinaryGeneratorOptions))]
	public class OracleBinaryGenerator : BinaryGenerator
	{
		public OracleBinaryGenerator(IGeneratorOptions options)
			: base(options)
		{ }
	}
}

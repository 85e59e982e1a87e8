/*
 * Exposes DecimalGenerator for the Oracle FLOAT type, taking its name and description from
 * OracleDataGeneratorSR resources and using OracleFloatGeneratorOptions; no generation logic is
 * added.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[DgGeneratedType("FLOAT")]
	[DgInfo(Name = "GeneratorNameFloat", Description = "GeneratorDescriptionFloat", ResourceSource = typeof(OracleDataGeneratorSR), IsBaseGenerator = true)]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[DgOptionsType(typeof(Devart.SytaTor.DataGeneration.Oracle.Options.OracleFloatGeneratorOptions))]
	[Guid("4EE06377-5572-4D77-A35B-EF443C1F6DC8")]
	public class OracleFloatGenerator : DecimalGenerator
	{
		public OracleFloatGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}

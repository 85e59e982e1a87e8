using System;
using System.Runtime.InteropServices;

using Devart.SytaTor.DataGeneration.Extentions;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

using Devart.SytaTor.DataGeneration.Oracle.Options;

namespace Devart.SytaTor.DataGeneration.Generators.Oracle
{
	/// <summary>
	/// Represents the oracle date generator.
	/// </summary>
	/// <example>15.05.2010 02:25:57</example>
	[DgInfo(
		Name = nameof(OracleDataGeneratorSR.GeneratorNameDateTime),
		Description = nameof(OracleDataGeneratorSR.GeneratorDescriptionDateTime),
		ResourceSource = typeof(OracleDataGeneratorSR),
		IsBaseGenerator = true)]
	[DgGeneratedType("DATE")]
	[DgOptionsType(typeof(OracleDateGeneratorOptions))]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[Guid("CC43ECB6-7F84-4E8C-93E8-58F629B9B0CB")]
	public class OracleDateGenerator : DateTimeGenerator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OracleDateGenerator"/> class.
		/// </summary>
		/// <param name="options">The options.</param>
		public OracleDateGenerator(IGeneratorOptions options)
			: base(options)
		{
		}
	}
}

using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

using Devart.SytaTor.DataGeneration.Oracle.Options;

namespace Devart.SytaTor.DataGeneration.Generators.Oracle
{
	/// <summary>
	/// Represents the oracle timestamp generator.
	/// </summary>
	/// <example>15.05.2010 02:25:57</example>
	[DgInfo(
		Name = nameof(OracleDataGeneratorSR.GeneratorNameTimestamp),
		Description = nameof(OracleDataGeneratorSR.GeneratorDescriptionTimestamp),
		ResourceSource = typeof(OracleDataGeneratorSR), IsBaseGenerator = true)]
	[DgGeneratedType("TIMESTAMP")]
	[DgOptionsType(typeof(OracleTimestampGeneratorOptions))]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[Guid("ACE180D5-8B65-4E60-9FCD-E409E67B1CB6")]
	public class OracleTimestampGenerator : DateTimeGenerator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OracleTimestampGenerator"/> class.
		/// </summary>
		/// <param name="options">The options.</param>
		public OracleTimestampGenerator(IGeneratorOptions options)
			: base(options)
		{
		}
	}
}

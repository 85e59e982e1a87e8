using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Generators.Oracle
{
	/// <summary>
	/// Represents the oracle timestamp with local time zone generator.
	/// </summary>
	/// <example>15.05.2010 02:25:57</example>
	[DgInfo(
		Name = nameof(OracleDataGeneratorSR.GeneratorNameTimestampLTZ),
		Description = nameof(OracleDataGeneratorSR.GeneratorDescriptionTimestampLTZ),
		ResourceSource = typeof(OracleDataGeneratorSR), IsBaseGenerator = true)]
	[DgGeneratedType("TIMESTAMP WITH LOCAL TIME ZONE")]
	[DgOptionsType(typeof(OracleTimestampGeneratorOptions))]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[Guid("F2941864-89D4-46B9-86CD-0EFFFB5F2E7C")]
	public class OracleTimestampLTZGenerator : DateTimeGenerator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OracleTimestampLTZGenerator"/> class.
		/// </summary>
		/// <param name="options">The options.</param>
		public OracleTimestampLTZGenerator(IGeneratorOptions options)
			: base(options)
		{
		}
	}
}

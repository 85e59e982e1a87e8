using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle;
using Devart.SytaTor.DataGeneration.Oracle.EditingControls;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Views;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Generators.Oracle
{
	/// <summary>
	/// Represents the oracle interval year to month generator: the years and the months each random
	/// within their range or fixed at its minimum, or in sequence by the increment.
	/// </summary>
	/// <example>+12-5</example>
	[DgInfo(
		Name = nameof(OracleDataGeneratorSR.GeneratorNameIntervalYM),
		Description = nameof(OracleDataGeneratorSR.GeneratorDescriptionIntervalYM),
		ResourceSource = typeof(OracleDataGeneratorSR), IsBaseGenerator = true)]
	[DgGeneratedType("INTERVAL YEAR TO MONTH")]
	[DgOptionsType(typeof(YMIntervalGeneratorOptions))]
	[DgPreviewFormatter(typeof(OracleIntervalPreviewFormatter))]
	[DgOptionView(typeof(GeneratorOptionsView), ViewModelType = typeof(YMIntervalOptionsViewModel))]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[Guid("1849C383-674A-41A1-A03A-D2EE69183B7A")]
	public class OracleYMIntervalGenerator : DataGenerator<object>
	{
		private readonly YMIntervalGeneratorOptions ymIntervalOptions;

		/// <summary>
		/// The options passed in must be YMIntervalGeneratorOptions, or the cast throws.
		/// </summary>
		public OracleYMIntervalGenerator(IGeneratorOptions options)
			: base(options)
		{
			ymIntervalOptions = (YMIntervalGeneratorOptions)options;
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			int year = ymIntervalOptions.IsRandomizeYear ? Random.Next(ymIntervalOptions.MinYear, ymIntervalOptions.MaxYear + 1) : ymIntervalOptions.MinYear;
			int month = ymIntervalOptions.IsRandomizeMonth ? Random.Next(ymIntervalOptions.MinMonth, ymIntervalOptions.MaxMonth + 1) : ymIntervalOptions.MinMonth;
			return new YMInterval(year, month);
		}

		protected override object TryGenerateNextSequential()
		{
			return (YMInterval)LastGeneratedValue + (YMInterval)ymIntervalOptions.Increment;
		}
	}
}

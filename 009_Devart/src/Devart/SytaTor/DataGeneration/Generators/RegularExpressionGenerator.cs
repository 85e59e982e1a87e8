/*
 * Produces random strings that match the configured expression by handing the generator's Random
 * to a RegularExpressionReader.
 */
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives texts that match the options' regular expression (RegularExpressionReader).
	/// </summary>
	[DgInfo(Name = "GeneratorNameRegularExpression", Description = "GeneratorDescriptionRegularExpression", ResourceSource = typeof(GeneratorsSR))]
	public class RegularExpressionGenerator : DataGenerator<string>
	{
		/// <summary>
		/// Built on the first value and reused after that, so the expression is parsed only once; a
		/// later change to the options' Expression does not reach this instance.
		/// </summary>
		private RegularExpressionReader reader;

		public RegularExpressionGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			if (reader == null)
			{
				// An ill-formed expression throws ArgumentException here, on the first value
				// rather than at construction.
				reader = new RegularExpressionReader(((RegularExpressionGeneratorOptions)options).Expression);
			}
			return reader.Generate(Random);
		}
	}
}

using System.Collections.Generic;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives texts that match the regular expressions of a weighted list: an expression drawn by
	/// its weight, then a text of it (RegularExpressionReader).
	/// </summary>
	[DgInfo(Name = "GeneratorNameWeightedListRegexValues", Description = "GeneratorDescriptionWeightedListRegexValues", ResourceSource = typeof(GeneratorsSR))]
	public class WeightedListGeneratorRegexValues : WeightedListGenerator
	{
		private readonly Dictionary<string, RegularExpressionReader> readers = new Dictionary<string, RegularExpressionReader>();

		public WeightedListGeneratorRegexValues(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			string expression = NextValue() as string;
			if (expression == null)
			{
				return null;
			}
			RegularExpressionReader reader;
			if (!readers.TryGetValue(expression, out reader))
			{
				reader = new RegularExpressionReader(expression);
				readers.Add(expression, reader);
			}
			return reader.Generate(Random);
		}
	}
}

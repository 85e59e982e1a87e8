/*
 * Produces random text whose characters are drawn evenly from the options' character set, with a
 * random length in the options' range.
 */
using System.Text;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives texts of the options' characters, of a length from their least to their greatest.
	/// </summary>
	public class StringGenerator : DataGenerator<string>
	{
		public StringGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			var stringOptions = (StringGeneratorOptions)options;
			// An empty or null set falls back to a space, so the loop always has something to
			// draw.
			string characters = string.IsNullOrEmpty(stringOptions.Characters) ? " " : stringOptions.Characters;
			// A max below min is raised to min: min 3 with max 1 always gives length 3, and min 2
			// with max 5 gives 2..5.
			int length = Random.Next(stringOptions.MinStringLength, System.Math.Max(stringOptions.MinStringLength, stringOptions.MaxStringLenght) + 1);
			var text = new StringBuilder(length);
			for (int i = 0; i < length; i++)
			{
				text.Append(characters[Random.Next(0, characters.Length)]);
			}
			return text.ToString();
		}
	}
}

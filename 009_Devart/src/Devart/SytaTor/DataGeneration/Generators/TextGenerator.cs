using System;
using System.Text;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// The base of the generators of prose: sentences of 4 to 12 words (NextWord), each begun with a
	/// capital and ended with a point, up to a length from the options' least to their greatest; the
	/// text is cut after the last whole word that fits.
	/// </summary>
	public abstract class TextGenerator : DataGenerator<string>
	{
		protected TextGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected abstract string NextWord();

		protected override string GenerateNextRandom(IDgContext context)
		{
			var stringOptions = (StringGeneratorOptions)options;
			int length = Random.Next(stringOptions.MinStringLength, Math.Max(stringOptions.MinStringLength, stringOptions.MaxStringLenght) + 1);
			var text = new StringBuilder();
			int sentenceWords = 0;
			int sentenceLength = Random.Next(4, 13);
			while (text.Length <= length)
			{
				string word = NextWord();
				if (sentenceWords == 0)
				{
					word = char.ToUpperInvariant(word[0]) + word.Substring(1);
				}
				if (text.Length > 0)
				{
					text.Append(' ');
				}
				text.Append(word);
				if (++sentenceWords == sentenceLength)
				{
					text.Append('.');
					sentenceWords = 0;
					sentenceLength = Random.Next(4, 13);
				}
			}
			int cut = text.ToString().LastIndexOf(' ', length);
			return text.ToString(0, cut > 0 ? cut : length);
		}
	}
}

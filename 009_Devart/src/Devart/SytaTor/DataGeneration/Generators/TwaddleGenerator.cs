/*
 * Builds made-up words from consonant-vowel syllables and hands them to TextGenerator through the
 * NextWord override.
 */
using System.Text;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives sentences of made-up words of one to four syllables.
	/// </summary>
	[DgInfo(Name = "GeneratorNameTwaddle", Description = "GeneratorDescriptionTwaddle", ResourceSource = typeof(GeneratorsSR))]
	public class TwaddleGenerator : TextGenerator
	{
		/// <summary>
		/// 17 consonants, leaving out j, q, x and y.
		/// </summary>
		private const string consonants = "bcdfghklmnprstvwz";
		private const string vowels = "aeiou";

		public TwaddleGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string NextWord()
		{
			var word = new StringBuilder();
			// One to four syllables, each one consonant then one vowel, so words run from 2 to 8
			// letters, e.g. "bado".
			for (int syllables = Random.Next(1, 5); syllables > 0; syllables--)
			{
				word.Append(consonants[Random.Next(0, consonants.Length)]).Append(vowels[Random.Next(0, vowels.Length)]);
			}
			return word.ToString();
		}
	}
}

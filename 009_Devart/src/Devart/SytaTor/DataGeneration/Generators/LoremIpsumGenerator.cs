/*
 * Feeds TextGenerator its words through the NextWord override; each word is drawn evenly from a
 * fixed list of lorem ipsum words.
 */
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives sentences of the lorem ipsum words.
	/// </summary>
	[DgInfo(Name = "GeneratorNameLoremIpsum", Description = "GeneratorDescriptionLoremIpsum", ResourceSource = typeof(GeneratorsSR))]
	public class LoremIpsumGenerator : TextGenerator
	{
		/// <summary>
		/// Shared by every instance and visible across the assembly; readonly fixes only the array
		/// reference, and the 63 entries have no duplicates.
		/// </summary>
		internal static readonly string[] Words =
		{
			"lorem", "ipsum", "dolor", "sit", "amet", "consectetur", "adipiscing", "elit", "sed", "do", "eiusmod", "tempor",
			"incididunt", "ut", "labore", "et", "dolore", "magna", "aliqua", "enim", "ad", "minim", "veniam", "quis", "nostrud",
			"exercitation", "ullamco", "laboris", "nisi", "aliquip", "ex", "ea", "commodo", "consequat", "duis", "aute", "irure",
			"in", "reprehenderit", "voluptate", "velit", "esse", "cillum", "eu", "fugiat", "nulla", "pariatur", "excepteur",
			"sint", "occaecat", "cupidatat", "non", "proident", "sunt", "culpa", "qui", "officia", "deserunt", "mollit", "anim",
			"id", "est", "laborum"
		};

		public LoremIpsumGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string NextWord()
		{
			// The index runs from 0 to 62, so each word has a 1 in 63 chance per draw, and words
			// repeat freely between draws.
			return Words[Random.Next(0, Words.Length)];
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the words of the options' Text in a shuffled order: each word once before any comes
	/// again.
	/// </summary>
	[DgInfo(Name = "GeneratorNameShuffledText", Description = "GeneratorDescriptionShuffledText", ResourceSource = typeof(GeneratorsSR))]
	public class ShuffledTextGenerator : TextGenerator
	{
		private readonly Queue<string> words = new Queue<string>();

		public ShuffledTextGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string NextWord()
		{
			if (words.Count == 0)
			{
				string source = ((ShuffledTextGeneratorOptions)options).Text;
				string[] text = (string.IsNullOrWhiteSpace(source) ? "-" : source).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				foreach (string word in text.OrderBy(w => Random.NextDouble()))
				{
					words.Enqueue(word);
				}
			}
			return words.Dequeue();
		}
	}
}

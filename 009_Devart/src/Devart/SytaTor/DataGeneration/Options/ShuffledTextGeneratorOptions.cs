using System;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Generators;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of texts made of the words of Text in a shuffled order.
	/// </summary>
	[Serializable]
	public class ShuffledTextGeneratorOptions : StringGeneratorOptions
	{
		public ShuffledTextGeneratorOptions()
		{
		}

		public ShuffledTextGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public string Text { get; set; } = GeneratorsSR.ShuffledTextDefaultText;
	}
}

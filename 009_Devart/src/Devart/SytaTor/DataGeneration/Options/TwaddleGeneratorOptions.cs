using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of twaddle: sentences of made-up words.
	/// </summary>
	[Serializable]
	public class TwaddleGeneratorOptions : StringGeneratorOptions
	{
		public TwaddleGeneratorOptions()
		{
		}

		public TwaddleGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}
	}
}

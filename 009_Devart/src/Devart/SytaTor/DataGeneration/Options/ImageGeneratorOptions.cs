using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of PNG images of random shapes: their size in pixels.
	/// </summary>
	[Serializable]
	public class ImageGeneratorOptions : BinaryGeneratorOptions
	{
		public ImageGeneratorOptions()
		{
		}

		public ImageGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public int Width { get; set; } = 64;

		public int Height { get; set; } = 64;
	}
}

/*
 * Paints one random PNG per value. The bitmap, sized by the options, is cleared to a random
 * colour, and one to eight randomly placed ellipses or rectangles are filled onto it, each in its
 * own random colour. The result is then encoded to bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives PNG images of the options' size: a background of one colour with up to eight ellipses
	/// and rectangles of others.
	/// </summary>
	[DgInfo(Name = "GeneratorNameImage", Description = "GeneratorDescriptionImage", ResourceSource = typeof(GeneratorsSR))]
	[DgOptionsType(typeof(ImageGeneratorOptions))]
	[DgMatchPattern(Table = ".*", Column = ".*(image|photo|picture|img|logo).*", Priority = 90)]
	public class ImageGenerator : DataGenerator<byte[]>
	{
		public ImageGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override byte[] GenerateNextRandom(IDgContext context)
		{
			var imageOptions = (ImageGeneratorOptions)options;
			// Width and height below 1 become 1 because Bitmap rejects a zero or negative size;
			// the bitmap, graphics and stream are all disposed once the bytes are returned.
			using (var bitmap = new Bitmap(Math.Max(1, imageOptions.Width), Math.Max(1, imageOptions.Height)))
			using (var graphics = Graphics.FromImage(bitmap))
			using (var stream = new MemoryStream())
			{
				graphics.Clear(NextColor());
				// Random.Next(1, 9) gives 1 to 8 shapes, the upper bound being exclusive as in the
				// index draws elsewhere here.
				for (int shapes = Random.Next(1, 9); shapes > 0; shapes--)
				{
					// A shape may start up to half the bitmap before its left or top edge and can
					// be as large as the whole bitmap, so shapes are often clipped; for width 100,
					// X lies in -50..99 and the width in 1..100.
					var bounds = new Rectangle(Random.Next(-bitmap.Width / 2, bitmap.Width), Random.Next(-bitmap.Height / 2, bitmap.Height), Random.Next(1, bitmap.Width + 1), Random.Next(1, bitmap.Height + 1));
					using (var brush = new SolidBrush(NextColor()))
					{
						if (Random.Next(0, 2) == 0)
						{
							graphics.FillEllipse(brush, bounds);
						}
						else
						{
							graphics.FillRectangle(brush, bounds);
						}
					}
				}
				bitmap.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}

		private Color NextColor()
		{
			// The three-argument FromArgb makes the colour fully opaque, so later shapes cover
			// earlier ones.
			return Color.FromArgb(Random.Next(0, 256), Random.Next(0, 256), Random.Next(0, 256));
		}
	}
}

using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives random bytes, as many as from the options' least to their greatest length.
	/// </summary>
	public class BinaryGenerator : DataGenerator<byte[]>
	{
		public BinaryGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override byte[] GenerateNextRandom(IDgContext context)
		{
			var binaryOptions = (BinaryGeneratorOptions)options;
			var bytes = new byte[Random.Next(binaryOptions.MinLength, System.Math.Max(binaryOptions.MinLength, binaryOptions.MaxLength) + 1)];
			Random.NextBytes(bytes);
			return bytes;
		}
	}
}

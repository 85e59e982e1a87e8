using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Generates double-precision numbers (BINARY_DOUBLE).
	/// </summary>
	public class FloatGenerator : NumericGenerator<double>
	{
		public FloatGenerator(IGeneratorOptions options)
			: base(options)
		{
		}
	}
}

using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Generates single-precision numbers (BINARY_FLOAT).
	/// </summary>
	public class RealGenerator : NumericGenerator<float>
	{
		public RealGenerator(IGeneratorOptions options)
			: base(options)
		{
		}
	}
}

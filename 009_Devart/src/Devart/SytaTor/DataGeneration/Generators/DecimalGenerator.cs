using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Generates decimal numbers (NUMBER, FLOAT).
	/// </summary>
	public class DecimalGenerator : NumericGenerator<decimal>
	{
		public DecimalGenerator(IGeneratorOptions options)
			: base(options)
		{
		}
	}
}

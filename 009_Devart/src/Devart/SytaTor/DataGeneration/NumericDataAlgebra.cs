using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The algebra of numbers.
	/// </summary>
	public class NumericDataAlgebra : IDgDataAlgebra
	{
	}
}

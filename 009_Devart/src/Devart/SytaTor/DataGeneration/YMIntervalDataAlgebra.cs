using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The algebra of year-to-month intervals.
	/// </summary>
	public class YMIntervalDataAlgebra : IDgDataAlgebra
	{
	}
}

using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The algebra of day-to-second intervals.
	/// </summary>
	public class TimeSpanDataAlgebra : IDgDataAlgebra
	{
	}
}

using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The algebra of dates and times.
	/// </summary>
	public class DateTimeDataAlgebra : IDgDataAlgebra
	{
	}
}

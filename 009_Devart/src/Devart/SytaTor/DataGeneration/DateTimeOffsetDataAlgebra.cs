using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The algebra of dates and times with a zone.
	/// </summary>
	public class DateTimeOffsetDataAlgebra : IDgDataAlgebra
	{
	}
}

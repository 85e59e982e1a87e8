using Devart.SytaTor.DataGeneration.Enums;

namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// How the date-time values are bounded.
	/// </summary>
	public interface IDateTimeRangeOptions
	{
		DateTimeRangeType DateTimeRange { get; set; }
	}
}

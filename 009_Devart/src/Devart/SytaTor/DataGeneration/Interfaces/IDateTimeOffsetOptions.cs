using System;

namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The CustomOffset range of date-time values: a random offset from Min to Max (days and time)
	/// added to another column's value of the row.
	/// </summary>
	public interface IDateTimeOffsetOptions
	{
		string OffsetFromColumn { get; set; }

		int OffsetFromColumnMinDays { get; set; }

		TimeSpan OffsetFromColumnMinTime { get; set; }

		int OffsetFromColumnMaxDays { get; set; }

		TimeSpan OffsetFromColumnMaxTime { get; set; }
	}
}

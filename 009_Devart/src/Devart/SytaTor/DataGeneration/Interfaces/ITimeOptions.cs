using System;
using Devart.SytaTor.DataGeneration.Enums;

namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The time-of-day part of date-time values: its range, whether it varies, and its precision.
	/// The tick properties stand in for the times in the document.
	/// </summary>
	public interface ITimeOptions
	{
		TimeSpan MinTime { get; set; }

		TimeSpan MaxTime { get; set; }

		bool IsRandomizeTime { get; set; }

		TimePrecision TimePrecision { get; }

		long MinTimeTicks { get; set; }

		long MaxTimeTicks { get; set; }
	}
}

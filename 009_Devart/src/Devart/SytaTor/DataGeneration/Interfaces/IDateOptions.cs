using System;

namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The date part of date-time values: its range, its limits and whether it varies.
	/// </summary>
	public interface IDateOptions
	{
		DateTime MinDate { get; set; }

		DateTime MaxDate { get; set; }

		DateTime MinAllowedDate { get; }

		DateTime MaxAllowedDate { get; }

		DateTime DefaultMinDate { get; }

		DateTime DefaultMaxDate { get; }

		bool IsRandomizeDate { get; set; }
	}
}

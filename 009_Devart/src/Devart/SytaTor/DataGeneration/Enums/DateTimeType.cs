using System;

namespace Devart.SytaTor.DataGeneration.Enums
{
	/// <summary>
	/// The parts of a date-time or interval value that are randomized.
	/// </summary>
	[Flags]
	public enum DateTimeType
	{
		None = 0,
		Day = 1,
		Time = 2,
		Fraction = 4
	}
}

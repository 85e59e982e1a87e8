using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Oracle.Interfaces
{
	/// <summary>
	/// The options of INTERVAL DAY TO SECOND values: the day part beside the time and fraction.
	/// </summary>
	public interface IDSIntervalOptions : ITimeOptions, ITimeFractionOptions
	{
		int MinDay { get; set; }

		int MaxDay { get; set; }

		int MinAllowedDay { get; }

		int MaxAllowedDay { get; }

		bool IsRandomizeDay { get; set; }
	}
}

namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The zone (whole hours from UTC) of date-time values with a zone.
	/// </summary>
	public interface ITimeZoneOptions
	{
		int MinTimeZone { get; set; }

		int MaxTimeZone { get; set; }

		int DefaultMinTimeZone { get; }

		int DefaultMaxTimeZone { get; }

		int MinAllowedTimeZone { get; }

		int MaxAllowedTimeZone { get; }

		bool IsRandomizeZone { get; set; }
	}
}

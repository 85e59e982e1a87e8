namespace Devart.SytaTor.DataGeneration.Enums
{
	/// <summary>
	/// The smallest part of a time value that a generator varies.
	/// </summary>
	public enum TimePrecision
	{
		None,
		UpToSeconds,
		UpToMilliseconds
	}
}

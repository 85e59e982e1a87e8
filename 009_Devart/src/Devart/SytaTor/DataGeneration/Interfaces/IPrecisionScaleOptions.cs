namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The number of digits of the generated values and those after the point.
	/// </summary>
	public interface IPrecisionScaleOptions
	{
		int Precision { get; set; }

		int Scale { get; set; }
	}
}

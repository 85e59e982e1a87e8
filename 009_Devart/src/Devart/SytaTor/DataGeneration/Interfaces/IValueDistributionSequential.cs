namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// Marks options whose generator supports the sequential mode.
	/// </summary>
	public interface IValueDistributionSequential
	{
	}
}

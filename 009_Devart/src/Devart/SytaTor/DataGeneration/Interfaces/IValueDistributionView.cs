namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The editor of a generator's value distribution that its options view model gives.
	/// </summary>
	public interface IValueDistributionView
	{
	}
}

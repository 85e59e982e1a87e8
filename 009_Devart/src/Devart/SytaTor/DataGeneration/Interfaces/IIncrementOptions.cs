namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The step of the sequential mode and its limits.
	/// </summary>
	public interface IIncrementOptions
	{
		object Increment { get; set; }

		object MinIncrement { get; }

		object MaxIncrement { get; }
	}
}

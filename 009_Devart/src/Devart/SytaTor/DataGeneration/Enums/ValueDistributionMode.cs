namespace Devart.SytaTor.DataGeneration.Enums
{
	/// <summary>
	/// How a generator spreads its values: drawn at random (repeatable with a seed), or one after
	/// another from the minimum by the increment.
	/// </summary>
	public enum ValueDistributionMode
	{
		Random,
		RandomBySeed,
		Sequential
	}
}

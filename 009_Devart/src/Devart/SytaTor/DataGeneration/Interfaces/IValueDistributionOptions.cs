using Devart.SytaTor.DataGeneration.Enums;

namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// Options of a generator whose values are random, seeded or sequential.
	/// </summary>
	public interface IValueDistributionOptions
	{
		ValueDistributionMode ValueDistributionMode { get; set; }

		/// <summary>
		/// The seed of RandomBySeed mode.
		/// </summary>
		int SeedValue { get; set; }
	}
}

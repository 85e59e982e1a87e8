/*
 * Weighted-list generator that returns each drawn value as is; the weighted draw itself lives in
 * WeightedListGenerator's NextValue.
 */
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the values of a weighted list.
	/// </summary>
	[DgInfo(Name = "GeneratorNameWeightedListSingleValues", Description = "GeneratorDescriptionWeightedListSingleValues", ResourceSource = typeof(GeneratorsSR))]
	public class WeightedListGeneratorSingleValues : WeightedListGenerator
	{
		public WeightedListGeneratorSingleValues(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			return NextValue();
		}
	}
}

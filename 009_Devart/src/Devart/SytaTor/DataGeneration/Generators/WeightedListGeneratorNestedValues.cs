using System.Collections.Generic;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the values of lists within a weighted list: a list drawn by its weight, then an item of
	/// it by its own.
	/// </summary>
	[DgInfo(Name = "GeneratorNameWeightedListNestedValues", Description = "GeneratorDescriptionWeightedListNestedValues", ResourceSource = typeof(GeneratorsSR))]
	public class WeightedListGeneratorNestedValues : WeightedListGenerator
	{
		public WeightedListGeneratorNestedValues(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			var items = NextValue() as IList<WeightedListItem>;
			return items == null ? null : NextValue(items);
		}
	}
}

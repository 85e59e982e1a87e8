using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// The base of the weighted lists' generators: draws an item of a list with a chance of its
	/// weight out of the list's total (items of no weight are never drawn).
	/// </summary>
	public abstract class WeightedListGenerator : DataGenerator<object>
	{
		protected WeightedListGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		/// <summary>
		/// The value of an item drawn from the options' list; null for an empty list.
		/// </summary>
		protected object NextValue()
		{
			return NextValue(((WeightedListGeneratorOptions)options).Values);
		}

		protected object NextValue(IList<WeightedListItem> items)
		{
			int total = items.Sum(item => System.Math.Max(item.Weight, 0));
			if (total == 0)
			{
				return null;
			}
			int drawn = Random.Next(0, total);
			foreach (WeightedListItem item in items)
			{
				drawn -= System.Math.Max(item.Weight, 0);
				if (drawn < 0)
				{
					return item.Value;
				}
			}
			return null;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of a weighted list of ranges (WeightedListRangeItem): a range is drawn by its weight, then a value within it.
	/// </summary>
	[Serializable]
	public class WeightedListGeneratorRangeValuesOptions : WeightedListGeneratorOptions
	{
		public WeightedListGeneratorRangeValuesOptions()
		{
		}

		public WeightedListGeneratorRangeValuesOptions(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
		}

		protected override IEnumerable<WeightedListItem> GetDefaultValues(DgColumnType columnType)
		{
			return GetWeightedListRangeValuesDefaults(columnType);
		}

		protected virtual IEnumerable<WeightedListItem> GetWeightedListRangeValuesDefaults(DgColumnType columnType)
		{
			return Enumerable.Empty<WeightedListItem>();
		}
	}
}

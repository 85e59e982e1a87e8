using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of a weighted list of lists of items: a list is drawn by its weight, then an item of it by its own.
	/// </summary>
	[Serializable]
	public class WeightedListGeneratorNestedValuesOptions : WeightedListGeneratorOptions
	{
		public WeightedListGeneratorNestedValuesOptions()
		{
		}

		public WeightedListGeneratorNestedValuesOptions(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
		}

		protected override IEnumerable<WeightedListItem> GetDefaultValues(DgColumnType columnType)
		{
			return GetWeightedListNestedValuesDefaults(columnType);
		}

		protected virtual IEnumerable<WeightedListItem> GetWeightedListNestedValuesDefaults(DgColumnType columnType)
		{
			return Enumerable.Empty<WeightedListItem>();
		}
	}
}

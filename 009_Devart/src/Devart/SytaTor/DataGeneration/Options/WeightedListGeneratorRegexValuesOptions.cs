using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of a weighted list of regular expressions: an expression is drawn by its weight, then a text that matches it.
	/// </summary>
	[Serializable]
	public class WeightedListGeneratorRegexValuesOptions : WeightedListGeneratorOptions
	{
		public WeightedListGeneratorRegexValuesOptions()
		{
		}

		public WeightedListGeneratorRegexValuesOptions(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
		}

		protected override IEnumerable<WeightedListItem> GetDefaultValues(DgColumnType columnType)
		{
			return GetWeightedListRegexValuesDefaults(columnType);
		}

		protected virtual IEnumerable<WeightedListItem> GetWeightedListRegexValuesDefaults(DgColumnType columnType)
		{
			return Enumerable.Empty<WeightedListItem>();
		}
	}
}

using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The options of a weighted list generator: its values, each with its weight, as rows of text.
	/// A value is its text, a range (WeightedListRangeItem) "min..max", a nested list its values
	/// joined by "; " (its weight only is edited). A change of the rows goes to the options' values.
	/// </summary>
	public class WeightedListNestedValuesViewModel : GeneratorOptionsViewModel
	{
		private const string RangeSeparator = "..";

		public WeightedListNestedValuesViewModel(IGeneratorOptions options)
			: base(options)
		{
			Rows = new BindingList<WeightedListRow>(ListOptions.Values.Select(item => new WeightedListRow(item, ToText(item.Value))).ToList());
			Rows.ListChanged += (sender, e) => Apply();
		}

		public BindingList<WeightedListRow> Rows { get; }

		private WeightedListGeneratorOptions ListOptions => (WeightedListGeneratorOptions)options;

		/// <summary>
		/// Gives the options the rows' values and weights (rows added or removed do so themselves).
		/// </summary>
		public void Apply()
		{
			ListOptions.Values = Rows.Where(row => row.Value != null).Select(ToItem).ToList();
			OnPropertyChanged(nameof(Rows));
		}

		private static WeightedListItem ToItem(WeightedListRow row)
		{
			object value;
			if (row.Item?.Value is List<WeightedListItem> nested)
			{
				value = nested;
			}
			else if (row.Item?.Value is WeightedListRangeItem || row.Value.Contains(RangeSeparator))
			{
				int separator = row.Value.IndexOf(RangeSeparator, System.StringComparison.Ordinal);
				value = separator < 0 ? new WeightedListRangeItem(row.Value, row.Value)
					: new WeightedListRangeItem(row.Value.Substring(0, separator).Trim(), row.Value.Substring(separator + RangeSeparator.Length).Trim());
			}
			else
			{
				value = row.Value;
			}
			return new WeightedListItem(value, row.Weight);
		}

		private static string ToText(object value)
		{
			switch (value)
			{
				case WeightedListRangeItem range:
					return ToText(range.MinValue) + RangeSeparator + ToText(range.MaxValue);
				case List<WeightedListItem> nested:
					return string.Join("; ", nested.Select(item => ToText(item.Value)));
				default:
					return System.Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// A value of the list, as text, with its weight.
		/// </summary>
		public class WeightedListRow
		{
			public WeightedListRow()
			{
				Weight = 1;
			}

			public WeightedListRow(WeightedListItem item, string value)
			{
				Item = item;
				Value = value;
				Weight = item.Weight;
			}

			public string Value { get; set; }

			public int Weight { get; set; }

			internal WeightedListItem Item { get; }
		}
	}
}

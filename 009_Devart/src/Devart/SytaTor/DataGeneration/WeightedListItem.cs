using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// A value of a weighted list and its weight: the value is drawn with a chance of its weight out
	/// of the list's total. The value is a list of items itself in a nested list, a
	/// WeightedListRangeItem in a list of ranges, an expression in a list of expressions.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(WeightedListRangeItem))]
	[XmlInclude(typeof(List<WeightedListItem>))]
	public class WeightedListItem
	{
		public WeightedListItem()
		{
		}

		public WeightedListItem(object value, int weight)
		{
			Value = value;
			Weight = weight;
		}

		public object Value { get; set; }

		public int Weight { get; set; }
	}
}

using System;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// A range of a weighted list: its values lie from MinValue to MaxValue.
	/// </summary>
	[Serializable]
	public class WeightedListRangeItem
	{
		public WeightedListRangeItem()
		{
		}

		public WeightedListRangeItem(object minValue, object maxValue)
		{
			MinValue = minValue;
			MaxValue = maxValue;
		}

		public object MinValue { get; set; }

		public object MaxValue { get; set; }
	}
}

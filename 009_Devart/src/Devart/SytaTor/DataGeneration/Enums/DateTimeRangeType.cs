namespace Devart.SytaTor.DataGeneration.Enums
{
	/// <summary>
	/// How a date generator bounds its values: one span from the minimum to the maximum date and
	/// time (DateTime), each part within its own limits (CustomMinMaxValue), an offset from another
	/// column's value (CustomOffset), or the parts' limits taken together (Intersect).
	/// </summary>
	public enum DateTimeRangeType
	{
		DateTime,
		CustomMinMaxValue,
		CustomOffset,
		Intersect
	}
}

namespace Devart.SytaTor.Compare.Data
{
	/// <summary>
	/// A row of a data comparison: its values on each side (null for the side it is not on), in
	/// the order of the object's Columns, and how they stand.
	/// </summary>
	public class RowDifference
	{
		public RowDifference(ComparisonState state, object[] sourceValues, object[] targetValues)
		{
			State = state;
			SourceValues = sourceValues;
			TargetValues = targetValues;
		}

		public ComparisonState State { get; }

		public object[] SourceValues { get; }

		public object[] TargetValues { get; }
	}
}

using System.Collections.Generic;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The objects a comparison found, each with its state.
	/// </summary>
	public class ComparisonResult
	{
		public List<IComparisonObject> ComparisonObjects { get; } = new List<IComparisonObject>();

		public void ClearComparisonObjects()
		{
			ComparisonObjects.Clear();
		}
	}
}

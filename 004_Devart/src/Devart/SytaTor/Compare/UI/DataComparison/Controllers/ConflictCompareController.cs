using Devart.Shell;

namespace Devart.SytaTor.Compare.UI.DataComparison.Controllers
{
	/// <summary>
	/// The controller of the rows in conflict (those that differ), shown read-only.
	/// </summary>
	public class ConflictCompareController : CompareController
	{
		public ConflictCompareController(IIocContainer container, DataComparisonResultsControl resultsControl, CompareGridControl gridControl, CompareGridView gridView)
			: base(container, ComparisonState.Different, resultsControl, gridControl, gridView, true)
		{
		}
	}
}

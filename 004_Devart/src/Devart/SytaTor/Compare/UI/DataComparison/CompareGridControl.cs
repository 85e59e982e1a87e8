using DevExpress.XtraGrid;

namespace Devart.SytaTor.Compare.UI.DataComparison
{
	/// <summary>
	/// The grid of a data comparison's rows of one state (its view a CompareGridView).
	/// </summary>
	public class CompareGridControl : GridControl
	{
	}
}

/*
 * Makes the generic data-comparison controller use Oracle-specific values: every LOB value created
 * through CustomCreateLob is an OracleLobValue, which formats Oracle date and timestamp content
 * itself.
 */
using DevExpress.XtraGrid.Columns;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.UI.DataComparison;

namespace Devart.SytaTor.Compare.Oracle
{
	internal class OracleDataCompareController : CompareController
	{
		public OracleDataCompareController(IIocContainer container, ComparisonState state, DataComparisonResultsControl resultsControl, CompareGridControl gridControl, CompareGridView gridView, bool readOnly = false)
			: base(container, state, resultsControl, gridControl, gridView, readOnly)
		{
		}

		/// <summary>
		/// The column is ignored. Only the source/target flag is passed on, so each side gets its
		/// own value object.
		/// </summary>
		protected override ILobData CustomCreateLob(bool isSource, GridColumn column)
		{
			return new OracleLobValue(isSource);
		}
	}
}

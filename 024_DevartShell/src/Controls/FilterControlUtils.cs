using DevExpress.XtraGrid.Views.Base;
using Devart.Windows.Forms.Data;

namespace Devart.Shell.Controls
{
    public static class FilterControlUtils
    {
        /// <summary>
        /// Shows the grid's rows that hold the filter's text, and tells the filter how many.
        /// </summary>
        public static void ApplyGridFilter(ColumnView view, ApplyFilterEventArgs e)
        {
            view.ApplyFindFilter(e.FilterValue);
            e.FilteredCount = view.DataRowCount;
        }
    }
}

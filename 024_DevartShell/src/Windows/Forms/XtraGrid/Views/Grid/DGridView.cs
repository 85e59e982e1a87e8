using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Behaviors.Common;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Devart.Windows.Forms.XtraGrid.Views.Grid
{
    /// <summary>
    /// The program's grid view: a GridView that tells of a click on a row's cell (RowCellClick) and
    /// gives the row of a cell a behaviour processes.
    /// </summary>
    public class DGridView : GridView
    {
        /// <summary>
        /// Raised as a cell of a row is clicked, with the row's handle and the cell's column.
        /// </summary>
        public event Action<int, GridColumn> RowCellClick;

        public object GetRow(ProcessCellEventArgs e)
        {
            return GetRow(e.RecordId);
        }

        protected override void OnCellMouseClick(int rowHandle, GridColumn column, Size cellSize, MouseEventArgs e)
        {
            if (rowHandle != GridControl.InvalidRowHandle)
            {
                RowCellClick?.Invoke(rowHandle, column);
            }
            base.OnCellMouseClick(rowHandle, column, cellSize, e);
        }
    }
}

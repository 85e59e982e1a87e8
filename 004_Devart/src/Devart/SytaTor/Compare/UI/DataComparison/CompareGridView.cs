using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Devart.Windows.Forms.XtraGrid.Views.Grid;

namespace Devart.SytaTor.Compare.UI.DataComparison
{
	/// <summary>
	/// The view of a data comparison's rows: a cell whose source and target values differ
	/// (CellDiffers) is shown highlighted.
	/// </summary>
	public class CompareGridView : DGridView
	{
		/// <summary>
		/// Whether the column's cell of the row (by its handle) holds values that differ.
		/// </summary>
		public Func<int, GridColumn, bool> CellDiffers { get; set; }

		protected override void OnCellPainting(int rowHandle, GridColumn column, DataGridViewCellPaintingEventArgs e)
		{
			if (rowHandle != GridControl.InvalidRowHandle && CellDiffers != null && CellDiffers(rowHandle, column))
			{
				e.CellStyle.BackColor = Color.MistyRose;
			}
			base.OnCellPainting(rowHandle, column, e);
		}
	}
}

using DevExpress.XtraGrid.Columns;

namespace Devart.SytaTor.SessionManager
{
	/// <summary>
	/// A grid column's layout, kept while the grid's columns are made again.
	/// </summary>
	internal class ColumnInfo
	{
		private readonly string fieldName;
		private readonly bool visible;
		private readonly int visibleIndex;

		public ColumnInfo(GridColumn column)
		{
			fieldName = column.FieldName;
			visible = column.Visible;
			visibleIndex = column.VisibleIndex;
		}

		/// <summary>
		/// Puts the layout back on the column of the same field; false for another field.
		/// </summary>
		public bool Update(GridColumn column)
		{
			if (column.FieldName != fieldName)
			{
				return false;
			}
			column.Visible = visible;
			column.VisibleIndex = visibleIndex;
			return true;
		}
	}
}

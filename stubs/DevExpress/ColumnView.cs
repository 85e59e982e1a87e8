// Stands in for DevExpress's DevExpress.XtraGrid.Views.Base.ColumnView, its FocusedRowChanged event and
// ViewFilter (DevExpress is not to be used): a grid view of rows and columns. A row handle is the row's
// index in the grid as shown (0 first, after the user's sorting); GridControl.InvalidRowHandle is no row.
// One row is focused while the view has rows: the first after each rebinding. FocusedRowChanged is
// raised when the focused handle changes, by the user, the code or a rebinding; not when the same handle
// comes to show another row. Without MultiSelect the focused row is the selection; with it, the rows
// the user or SelectRow selected.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }

        public int FocusedRowHandle { get; }
    }

    /// <summary>
    /// The view's filter: the stand-in's grid filters no rows, so it is always empty.
    /// </summary>
    public class ViewFilter
    {
        internal ViewFilter()
        {
        }

        public int Count => 0;

        public void Clear()
        {
        }
    }

    public abstract class ColumnView : BaseView
    {
        // The grid view's current row is the focused row, but while _keptFocus is set: the focus
        // was set to _focusedRow and the grid has not followed yet. _reportedFocus is the handle
        // FocusedRowChanged last told of; the grid's moves are not told of while _quietCount is set.
        private int _focusedRow;
        private bool _keptFocus;
        private int _reportedFocus = GridControl.InvalidRowHandle;
        private int _quietCount;
        private int _rebindFocus;
        private int[] _rebindSelection;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            ActiveFilter = new ViewFilter();
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event SelectionChangedEventHandler SelectionChanged;

        public GridColumnCollection Columns { get; }

        public ViewFilter ActiveFilter { get; }

        public override int RowCount => Grid?.Rows.Count ?? 0;

        /// <summary>
        /// The focused row's handle; GridControl.InvalidRowHandle while the view has no row. Setting
        /// a handle of no row does nothing.
        /// </summary>
        public int FocusedRowHandle
        {
            get
            {
                int count = RowCount;
                if (count == 0)
                {
                    return GridControl.InvalidRowHandle;
                }
                if (!_keptFocus && Grid.CurrentCell != null)
                {
                    return Grid.CurrentCell.RowIndex;
                }
                return _focusedRow < count ? _focusedRow : count - 1;
            }
            set
            {
                if (value < 0 || value >= RowCount)
                {
                    return;
                }
                KeepFocus(value);
                CheckFocusedRow();
            }
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        internal virtual bool IsMultiSelect => false;

        internal virtual bool AllowSortByDefault => true;

        /// <summary>
        /// Makes the columns again, one a field of the data source, in the source's order.
        /// </summary>
        public void PopulateColumns()
        {
            int focused = FocusedRowHandle;
            _quietCount++;
            try
            {
                Columns.Clear();
                object dataSource = GridControl?.DataSource;
                if (dataSource != null)
                {
                    foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(dataSource))
                    {
                        Columns.Add(property.Name);
                    }
                }
            }
            finally
            {
                _quietCount--;
            }
            KeepFocus(focused == GridControl.InvalidRowHandle ? 0 : focused);
            CheckFocusedRow();
        }

        /// <summary>
        /// The handle of the row showing the data source's row at that index (for a DataTable, the
        /// index in its Rows), or GridControl.InvalidRowHandle.
        /// </summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            DataGridView grid = Grid;
            object dataSource = GridControl?.DataSource;
            if (grid == null || dataSource == null || dataSourceIndex < 0)
            {
                return GridControl.InvalidRowHandle;
            }
            object target;
            if (dataSource is DataTable table)
            {
                if (dataSourceIndex >= table.Rows.Count)
                {
                    return GridControl.InvalidRowHandle;
                }
                target = table.Rows[dataSourceIndex];
            }
            else
            {
                var list = ListBindingHelper.GetList(dataSource) as IList;
                if (list == null || dataSourceIndex >= list.Count)
                {
                    return GridControl.InvalidRowHandle;
                }
                target = list[dataSourceIndex] is DataRowView rowView ? rowView.Row : list[dataSourceIndex];
            }
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                object item = grid.Rows[i].DataBoundItem;
                if (item is DataRowView rowView ? rowView.Row == target : Equals(item, target))
                {
                    return i;
                }
            }
            return GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// The row's value of the data source's field (ignoring case), shown in a column or not;
        /// DBNull for a DataTable's empty value, null for no such row or field.
        /// </summary>
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            object item = GetRowItem(rowHandle);
            if (item == null)
            {
                return null;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(fieldName, true);
            return property?.GetValue(item);
        }

        /// <summary>
        /// Unselects every row; without MultiSelect the focused row stays the selection.
        /// </summary>
        public void ClearSelection()
        {
            if (IsMultiSelect)
            {
                Grid?.ClearSelection();
            }
        }

        /// <summary>
        /// Adds the row to the selection; does nothing without MultiSelect or for no such row.
        /// </summary>
        public void SelectRow(int rowHandle)
        {
            DataGridView grid = Grid;
            if (IsMultiSelect && grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count)
            {
                grid.Rows[rowHandle].Selected = true;
            }
        }

        /// <summary>
        /// The selected rows' handles in the grid's order; without MultiSelect, the focused row's.
        /// </summary>
        public int[] GetSelectedRows()
        {
            DataGridView grid = Grid;
            if (grid == null)
            {
                return new int[0];
            }
            if (!IsMultiSelect)
            {
                int focused = FocusedRowHandle;
                return focused == GridControl.InvalidRowHandle ? new int[0] : new[] { focused };
            }
            var rows = new List<int>();
            foreach (DataGridViewRow row in grid.SelectedRows)
            {
                rows.Add(row.Index);
            }
            rows.Sort();
            return rows.ToArray();
        }

        internal object GetRowItem(int rowHandle)
        {
            DataGridView grid = Grid;
            if (grid == null || rowHandle < 0 || rowHandle >= grid.Rows.Count)
            {
                return null;
            }
            return grid.Rows[rowHandle].DataBoundItem;
        }

        internal Type GetFieldType(string fieldName)
        {
            object dataSource = GridControl?.DataSource;
            if (dataSource == null)
            {
                return null;
            }
            return ListBindingHelper.GetListItemProperties(dataSource).Find(fieldName, true)?.PropertyType;
        }

        internal override void OnAttached()
        {
            DataGridView grid = Grid;
            if (grid == null)
            {
                return;
            }
            grid.Columns.Clear();
            foreach (GridColumn column in Columns)
            {
                grid.Columns.Add(column.GridViewColumn);
            }
            ShowFocusedRow();
            CheckFocusedRow();
        }

        internal virtual void OnGridCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
        }

        internal void OnDataSourceChanging()
        {
            _quietCount++;
        }

        /// <summary>
        /// The grid view is bound to the new source: a view without columns makes them, and the
        /// first row is focused.
        /// </summary>
        internal void OnDataSourceChanged()
        {
            _quietCount--;
            if (Columns.Count == 0)
            {
                PopulateColumns();
            }
            KeepFocus(0);
            CheckFocusedRow();
        }

        /// <summary>
        /// The grid view's current cell moved (by the user, or as its rows changed): the focus
        /// follows it.
        /// </summary>
        internal void OnGridCurrentCellChanged()
        {
            if (_quietCount == 0 && Grid?.CurrentCell != null)
            {
                _focusedRow = Grid.CurrentCell.RowIndex;
                _keptFocus = false;
            }
            CheckFocusedRow();
        }

        /// <summary>
        /// Moves the grid view's current cell to the focused row, where it can: it needs a visible
        /// column, and past the first row a grid that shows a row (Mono's data grid view fails to
        /// scroll one that shows none). The grid's size changing tries again.
        /// </summary>
        internal void ShowFocusedRow()
        {
            DataGridView grid = Grid;
            int row = FocusedRowHandle;
            if (!_keptFocus || grid == null || row == GridControl.InvalidRowHandle)
            {
                return;
            }
            if (grid.CurrentCell == null || grid.CurrentCell.RowIndex != row)
            {
                DataGridViewColumn column = FirstShownColumn(grid);
                if (column == null || (row > 0 && grid.DisplayedRowCount(false) == 0))
                {
                    return;
                }
                grid.CurrentCell = grid.Rows[row].Cells[column.Index];
            }
            _keptFocus = grid.CurrentCell == null || grid.CurrentCell.RowIndex != row;
        }

        /// <summary>
        /// Mono's data grid view binds its rows again as its window is made: the focus and the
        /// selection are kept across it, untold.
        /// </summary>
        internal void OnGridRebinding()
        {
            _rebindFocus = FocusedRowHandle;
            _rebindSelection = IsMultiSelect ? GetSelectedRows() : null;
            _quietCount++;
        }

        internal void OnGridRebound()
        {
            DataGridView grid = Grid;
            int count = RowCount;
            if (_rebindFocus != GridControl.InvalidRowHandle && count > 0)
            {
                _focusedRow = Math.Min(_rebindFocus, count - 1);
                _keptFocus = true;
                ShowFocusedRow();
            }
            if (_rebindSelection != null && grid != null)
            {
                grid.ClearSelection();
                foreach (int row in _rebindSelection)
                {
                    if (row < count)
                    {
                        grid.Rows[row].Selected = true;
                    }
                }
            }
            _rebindSelection = null;
            _quietCount--;
            CheckFocusedRow();
        }

        internal void OnGridDisposing()
        {
            _quietCount++;
        }

        /// <summary>
        /// Tells FocusedRowChanged (and, without MultiSelect, SelectionChanged) when the focused
        /// handle is not the one last told of.
        /// </summary>
        internal void CheckFocusedRow()
        {
            if (_quietCount > 0)
            {
                return;
            }
            int focused = FocusedRowHandle;
            if (focused == _reportedFocus)
            {
                return;
            }
            int previous = _reportedFocus;
            _reportedFocus = focused;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, focused));
            if (!IsMultiSelect)
            {
                OnSelectionChanged();
            }
        }

        internal void OnGridSelectionChanged()
        {
            if (IsMultiSelect && _quietCount == 0)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Focuses the row and moves the grid view's current cell there if it can.
        /// </summary>
        private void KeepFocus(int row)
        {
            _focusedRow = row;
            _keptFocus = true;
            ShowFocusedRow();
        }

        /// <summary>
        /// The visible column shown first (Mono's Columns.GetFirstColumn finds none).
        /// </summary>
        private static DataGridViewColumn FirstShownColumn(DataGridView grid)
        {
            DataGridViewColumn first = null;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible && (first == null || column.DisplayIndex < first.DisplayIndex))
                {
                    first = column;
                }
            }
            return first;
        }

        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle));
        }
    }
}

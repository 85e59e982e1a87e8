// Stands in for DevExpress's DevExpress.XtraGrid.Views.Base.ColumnView, its FocusedRowChanged and
// CustomColumnDisplayText events and ViewFilter (DevExpress is not to be used): a grid view of rows and
// columns. A row handle is the row's index in the grid as shown (0 first, after the user's sorting);
// GridControl.InvalidRowHandle is no row. A list source row index is the row's index in the data
// source's list: for a DataTable or DataView, the index of its DataRow in the table's Rows.
// One row is focused while the view has rows: the first after each rebinding. FocusedRowChanged is
// raised when the focused handle changes, by the user, the code or a rebinding; not when the same handle
// comes to show another row. Without MultiSelect the focused row is the selection; with it, the rows
// the user or SelectRow selected. Rows can be filtered: ApplyFindFilter keeps those a shown column's
// text of holds the text, then CustomRowFilter may decide for each; a filtered-out row is hidden, and
// keeps its handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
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

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    /// <summary>
    /// Whether the data source's row at ListSourceRow is shown: Visible comes in as the find filter
    /// leaves it; a handler that decides sets Visible and Handled.
    /// </summary>
    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible)
        {
            ListSourceRow = listSourceRow;
            Visible = visible;
        }

        public int ListSourceRow { get; }

        public bool Visible { get; set; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// When a grid shows its filter panel; kept only: the stand-in shows none.
    /// </summary>
    public enum ShowButtonModeEnum
    {
        Default,
        ShowAlways,
        ShowForFocusedRow,
        ShowForFocusedCell,
        ShowOnlyInEditor
    }

    public enum ShowFilterPanelMode
    {
        Default,
        ShowAlways,
        Never
    }

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, int listSourceRowIndex, string displayText)
        {
            Column = column;
            Value = value;
            ListSourceRowIndex = listSourceRowIndex;
            DisplayText = displayText;
        }

        public GridColumn Column { get; }

        /// <summary>
        /// The cell's value in the data source (DBNull for a DataTable's empty value).
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// The row's index in the data source's list: for a DataTable or DataView, the index of the
        /// row's DataRow in the table's Rows; GridControl.InvalidRowHandle for a row not in it.
        /// </summary>
        public int ListSourceRowIndex { get; }

        /// <summary>
        /// The text the cell shows (at first the value as text, nothing for an empty value); a
        /// handler may change it.
        /// </summary>
        public string DisplayText { get; set; }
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
        // The handle of the row whose text CustomColumnDisplayText is being raised for: GetRowHandle
        // looks there first.
        private int _displayTextRow = GridControl.InvalidRowHandle;
        private string _findFilterText = string.Empty;
        private int _dataUpdateCount;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            ActiveFilter = new ViewFilter();
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// Raised as a cell's text is made for showing (or for measuring, as in BestFit); a handler
        /// may change the text.
        /// </summary>
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        /// <summary>
        /// Raised for each row as the rows are filtered (see the top).
        /// </summary>
        public event RowFilterEventHandler CustomRowFilter;

        public GridColumnCollection Columns { get; }

        /// <summary>
        /// The data source the view's grid control shows; null without a control.
        /// </summary>
        public object DataSource => GridControl?.DataSource;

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

        /// <summary>
        /// The rows the filters leave shown.
        /// </summary>
        public int DataRowCount => Grid?.Rows.GetRowCount(DataGridViewElementStates.Visible) ?? 0;

        /// <summary>
        /// Shows only the rows a shown column's text of holds the text (ignoring case); an empty text
        /// shows them all. CustomRowFilter has the last word.
        /// </summary>
        public void ApplyFindFilter(string text)
        {
            _findFilterText = text ?? string.Empty;
            ApplyRowFilter();
        }

        /// <summary>
        /// The rows are not filtered again between BeginDataUpdate and the EndDataUpdate that closes it.
        /// </summary>
        public void BeginDataUpdate()
        {
            _dataUpdateCount++;
        }

        public void EndDataUpdate()
        {
            if (_dataUpdateCount > 0 && --_dataUpdateCount == 0)
            {
                ApplyRowFilter();
            }
        }

        /// <summary>
        /// Shows each row as the find filter and CustomRowFilter decide. A row at the binding's current
        /// position can't be hidden while the binding runs, so it is hidden with the binding suspended.
        /// </summary>
        internal void ApplyRowFilter()
        {
            DataGridView grid = Grid;
            if (grid == null || _dataUpdateCount > 0)
            {
                return;
            }
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                bool visible = MatchesFindFilter(i);
                if (CustomRowFilter != null)
                {
                    var args = new RowFilterEventArgs(GetListSourceRowIndex(i), visible);
                    CustomRowFilter(this, args);
                    if (args.Handled)
                    {
                        visible = args.Visible;
                    }
                }
                if (grid.Rows[i].Visible == visible)
                {
                    continue;
                }
                try
                {
                    grid.Rows[i].Visible = visible;
                }
                catch (InvalidOperationException)
                {
                    var manager = (CurrencyManager)GridControl.BindingContext[GridControl.DataSource];
                    manager.SuspendBinding();
                    grid.Rows[i].Visible = visible;
                    manager.ResumeBinding();
                }
            }
        }

        private bool MatchesFindFilter(int rowHandle)
        {
            if (_findFilterText.Length == 0)
            {
                return true;
            }
            foreach (GridColumn column in Columns)
            {
                if (column.Visible && DefaultDisplayText(GetRowCellValue(rowHandle, column)).IndexOf(_findFilterText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        internal virtual bool IsMultiSelect => false;

        internal virtual bool AllowSortByDefault => true;

        /// <summary>
        /// Makes the columns again, one a field of the data source, in the source's order.
        /// </summary>
        public void PopulateColumns()
        {
            MakeColumns(GridControl?.DataSource, false);
        }

        /// <summary>
        /// Makes the columns again, one a field of that data source (in its order), each captioned
        /// as the DataTable's column is where that has a caption of its own.
        /// </summary>
        public void PopulateColumns(object dataSource)
        {
            MakeColumns(dataSource, true);
        }

        /// <summary>
        /// The DataRow the row shows (for a DataTable or DataView source), or null for no such row.
        /// </summary>
        public DataRow GetDataRow(int rowHandle)
        {
            return (GetRowItem(rowHandle) as DataRowView)?.Row;
        }

        /// <summary>
        /// The handle of the row showing the data source's row at that list source row index (for a
        /// DataTable or DataView, the index in the table's Rows), or GridControl.InvalidRowHandle.
        /// </summary>
        public int GetRowHandle(int listSourceRowIndex)
        {
            DataGridView grid = Grid;
            IList list = GetSourceList();
            if (grid == null || list == null || listSourceRowIndex < 0)
            {
                return GridControl.InvalidRowHandle;
            }
            DataTable table = GetSourceTable(list);
            object target;
            if (table != null)
            {
                if (listSourceRowIndex >= table.Rows.Count)
                {
                    return GridControl.InvalidRowHandle;
                }
                target = table.Rows[listSourceRowIndex];
            }
            else
            {
                if (listSourceRowIndex >= list.Count)
                {
                    return GridControl.InvalidRowHandle;
                }
                target = list[listSourceRowIndex] is DataRowView rowView ? rowView.Row : list[listSourceRowIndex];
            }
            // The row being shown, and the row at the same index (as in an unsorted grid), are the
            // likely ones.
            if (RowShows(grid, _displayTextRow, target))
            {
                return _displayTextRow;
            }
            if (RowShows(grid, listSourceRowIndex, target))
            {
                return listSourceRowIndex;
            }
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                if (RowShows(grid, i, target))
                {
                    return i;
                }
            }
            return GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// The data source's item the row shows (a DataRowView for a DataTable), or null for no such row.
        /// </summary>
        public object GetRow(int rowHandle)
        {
            return GetRowItem(rowHandle);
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
        /// The row's value of the column's field, as GetRowCellValue(rowHandle, column.FieldName);
        /// null for no column.
        /// </summary>
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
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

        /// <summary>
        /// The grid view makes a cell's text: the grid's own text stays unless a CustomColumnDisplayText
        /// handler changes it.
        /// </summary>
        internal virtual void OnGridCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = Grid;
            if (grid == null || CustomColumnDisplayText == null || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            string text = DefaultDisplayText(e.Value);
            string displayText = RaiseCustomColumnDisplayText(e.RowIndex, Columns.Find(grid.Columns[e.ColumnIndex]), e.Value, text);
            if (!string.Equals(displayText, text, StringComparison.Ordinal))
            {
                e.Value = displayText;
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// The text a value shows by default: nothing for null or DBNull, else the value in the
        /// current culture.
        /// </summary>
        internal static string DefaultDisplayText(object value)
        {
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Raises CustomColumnDisplayText for the row's cell of the column and returns the text it
        /// leaves (null as nothing); without a column or a handler, the text as given.
        /// </summary>
        internal string RaiseCustomColumnDisplayText(int rowHandle, GridColumn column, object value, string text)
        {
            CustomColumnDisplayTextEventHandler handler = CustomColumnDisplayText;
            if (handler == null || column == null)
            {
                return text;
            }
            var args = new CustomColumnDisplayTextEventArgs(column, value, GetListSourceRowIndex(rowHandle), text);
            int previous = _displayTextRow;
            _displayTextRow = rowHandle;
            try
            {
                handler(this, args);
            }
            finally
            {
                _displayTextRow = previous;
            }
            return args.DisplayText ?? string.Empty;
        }

        /// <summary>
        /// The list source row index of the row the handle shows, or GridControl.InvalidRowHandle.
        /// </summary>
        internal int GetListSourceRowIndex(int rowHandle)
        {
            object item = GetRowItem(rowHandle);
            if (item == null)
            {
                return GridControl.InvalidRowHandle;
            }
            int index;
            if (item is DataRowView rowView)
            {
                DataRow row = rowView.Row;
                index = row.Table == null ? -1 : row.Table.Rows.IndexOf(row);
            }
            else
            {
                IList list = GetSourceList();
                if (list == null)
                {
                    return GridControl.InvalidRowHandle;
                }
                index = rowHandle < list.Count && Equals(list[rowHandle], item) ? rowHandle : list.IndexOf(item);
            }
            return index < 0 ? GridControl.InvalidRowHandle : index;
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
            ApplyRowFilter();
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

        private void MakeColumns(object dataSource, bool tableCaptions)
        {
            int focused = FocusedRowHandle;
            _quietCount++;
            try
            {
                Columns.Clear();
                if (dataSource != null)
                {
                    DataTable table = tableCaptions ? GetSourceTable(ListBindingHelper.GetList(dataSource) as IList) : null;
                    foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(dataSource))
                    {
                        GridColumn column = Columns.Add(property.Name);
                        DataColumn dataColumn = table != null && table.Columns.Contains(property.Name) ? table.Columns[property.Name] : null;
                        if (dataColumn != null && dataColumn.Caption != dataColumn.ColumnName)
                        {
                            column.Caption = dataColumn.Caption;
                        }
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
        /// Focuses the row and moves the grid view's current cell there if it can.
        /// </summary>
        private void KeepFocus(int row)
        {
            _focusedRow = row;
            _keptFocus = true;
            ShowFocusedRow();
        }

        /// <summary>
        /// The list the data source gives (for a DataTable, its default view), or null.
        /// </summary>
        private IList GetSourceList()
        {
            object dataSource = DataSource;
            return dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IList;
        }

        /// <summary>
        /// The table whose rows the list shows (a DataView's, or that of the view a binding source
        /// shows), or null.
        /// </summary>
        private static DataTable GetSourceTable(IList list)
        {
            while (list is BindingSource source && !ReferenceEquals(source.List, source))
            {
                list = source.List;
            }
            return (list as DataView)?.Table;
        }

        /// <summary>
        /// Whether the grid has the row and it shows the item (a DataRow through its DataRowView).
        /// </summary>
        private static bool RowShows(DataGridView grid, int rowHandle, object target)
        {
            if (rowHandle < 0 || rowHandle >= grid.Rows.Count)
            {
                return false;
            }
            object item = grid.Rows[rowHandle].DataBoundItem;
            return item is DataRowView rowView ? ReferenceEquals(rowView.Row, target) : Equals(item, target);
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

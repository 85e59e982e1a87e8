// Stands in for DevExpress's DevExpress.XtraGrid.Views.Grid.GridView, its option groups and
// DrawFocusRectStyle, and DevExpress.XtraGrid.Views.Base's CustomDrawCell event (DevExpress is not to
// be used): a ColumnView of plain rows, never grouped. A cell shows its value as its column's
// DisplayFormat makes it text (an empty value as nothing), or the DisplayText a CustomColumnDisplayText
// handler gives it, then the one a CustomDrawCell handler gives that. Options the grid view underneath
// has no counterpart for are kept only; each says so. A view built on this one can paint cells and take
// their clicks and keys itself (OnCellPainting, OnCellMouseClick, OnCellKeyDown). Columns edited with a
// combo box's settings make the grid editable (see GridColumn); RowUpdated tells of an edited row left.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
        }

        public int RowHandle { get; }

        /// <summary>
        /// The row's item of the data source (a DataRowView for a DataTable).
        /// </summary>
        public object Row { get; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object cellValue, string displayText)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            DisplayText = displayText;
        }

        public int RowHandle { get; }

        public GridColumn Column { get; }

        /// <summary>
        /// The cell's value in the data source.
        /// </summary>
        public object CellValue { get; }

        /// <summary>
        /// The text the cell shows; a handler may change it.
        /// </summary>
        public string DisplayText { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle
    {
        None,
        CellFocus,
        RowFocus
    }

    public enum NewItemRowPosition
    {
        None,
        Top,
        Bottom
    }

    public class GridView : ColumnView
    {
        private DrawFocusRectStyle _focusRectStyle = DrawFocusRectStyle.CellFocus;
        private int _changedRow = GridControl.InvalidRowHandle;
        private int _rowHeight;

        public GridView()
        {
            OptionsBehavior = new GridOptionsBehavior();
            OptionsCustomization = new GridOptionsCustomization(this);
            OptionsNavigation = new GridOptionsNavigation(this);
            OptionsSelection = new GridOptionsSelection(this);
            OptionsMenu = new GridOptionsMenu();
            OptionsView = new GridOptionsView(this);
            OptionsHint = new GridOptionsHint(this);
        }

        /// <summary>
        /// Raised as a row whose cells were edited is left (or UpdateCurrentRow ends the editing).
        /// </summary>
        public event RowObjectEventHandler RowUpdated;

        /// <summary>
        /// Raised as a key goes down in the grid (not in a cell's editor).
        /// </summary>
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// Raised as the grid is clicked, with DXMouseEventArgs.
        /// </summary>
        public event EventHandler Click;

        public GridOptionsHint OptionsHint { get; }

        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();

        /// <summary>
        /// The rows' height in pixels (0 or less: the grid's own).
        /// </summary>
        public int RowHeight
        {
            get => _rowHeight;
            set
            {
                _rowHeight = value;
                ApplyOptions();
            }
        }

        /// <summary>
        /// The handle of the first row shown; setting it scrolls there (a handle out of the rows does
        /// nothing).
        /// </summary>
        public int TopRowIndex
        {
            get => Grid?.FirstDisplayedScrollingRowIndex ?? 0;
            set
            {
                DataGridView grid = Grid;
                if (grid != null && value >= 0 && value < grid.Rows.Count)
                {
                    grid.FirstDisplayedScrollingRowIndex = value;
                }
            }
        }

        /// <summary>
        /// Gives the grid the focus.
        /// </summary>
        public void Focus()
        {
            GridControl?.Focus();
        }

        /// <summary>
        /// Scrolls the row into view when it is not shown.
        /// </summary>
        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            DataGridView grid = Grid;
            if (grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count && !grid.Rows[rowHandle].Displayed)
            {
                grid.FirstDisplayedScrollingRowIndex = rowHandle;
            }
        }

        /// <summary>
        /// Takes the row out of the selection.
        /// </summary>
        public void UnselectRow(int rowHandle)
        {
            DataGridView grid = Grid;
            if (grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count)
            {
                grid.Rows[rowHandle].Selected = false;
            }
        }

        /// <summary>
        /// Raised as a cell's text is made for showing (or for measuring, as in BestFit).
        /// </summary>
        public event RowCellCustomDrawEventHandler CustomDrawCell;

        /// <summary>
        /// None: no focus rectangle is drawn; otherwise the grid view's own (round the focused cell).
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle
        {
            get => _focusRectStyle;
            set
            {
                _focusRectStyle = value;
                ApplyOptions();
            }
        }

        public GridOptionsBehavior OptionsBehavior { get; }

        public GridOptionsCustomization OptionsCustomization { get; }

        public GridOptionsNavigation OptionsNavigation { get; }

        public GridOptionsSelection OptionsSelection { get; }

        public GridOptionsMenu OptionsMenu { get; }

        public GridOptionsView OptionsView { get; }

        /// <summary>
        /// The stand-in groups no rows: 0.
        /// </summary>
        public int GroupCount => 0;

        internal override bool IsMultiSelect => OptionsSelection.MultiSelect;

        internal override bool AllowSortByDefault => OptionsCustomization.AllowSort;

        /// <summary>
        /// The stand-in groups no rows, so no row is a group row.
        /// </summary>
        public bool IsGroupRow(int rowHandle) => false;

        internal override void OnAttached()
        {
            base.OnAttached();
            ApplyOptions();
        }

        /// <summary>
        /// Deletes the row's item from the data source.
        /// </summary>
        public void DeleteRow(int rowHandle)
        {
            switch (GetRowItem(rowHandle))
            {
                case DataRowView rowView:
                    rowView.Delete();
                    break;
                case object item when GridControl?.DataSource is IList list && !list.IsReadOnly:
                    list.Remove(item);
                    break;
            }
        }

        /// <summary>
        /// Closes the cell's editor, its changes dropped.
        /// </summary>
        public void HideEditor()
        {
            Grid?.CancelEdit();
            Grid?.EndEdit();
        }

        /// <summary>
        /// Shows the data source's rows again.
        /// </summary>
        public void RefreshData()
        {
            if (GridControl?.DataSource != null)
            {
                (GridControl.BindingContext[GridControl.DataSource] as CurrencyManager)?.Refresh();
                ApplyRowFilter();
            }
        }

        /// <summary>
        /// Ends the editing of the focused row: its values go to the data source (RowUpdated is raised
        /// when they changed).
        /// </summary>
        public void UpdateCurrentRow()
        {
            DataGridView grid = Grid;
            if (grid == null)
            {
                return;
            }
            grid.EndEdit();
            if (GridControl.DataSource != null)
            {
                (GridControl.BindingContext[GridControl.DataSource] as CurrencyManager)?.EndCurrentEdit();
            }
            OnGridRowValidated(FocusedRowHandle);
        }

        internal void ApplyOptions()
        {
            DataGridView grid = Grid;
            if (grid == null)
            {
                return;
            }
            bool editable = OptionsBehavior.Editable && Columns.Any(c => c.IsEditable);
            grid.ReadOnly = !editable;
            if (editable)
            {
                foreach (GridColumn column in Columns)
                {
                    column.GridViewColumn.ReadOnly = !column.IsEditable;
                }
            }
            grid.AllowUserToAddRows = editable && OptionsView.NewItemRowPosition != NewItemRowPosition.None;
            grid.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            grid.ShowCellToolTips = OptionsHint.ShowCellHints;
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.MultiSelect = OptionsSelection.MultiSelect;
            grid.StandardTab = !OptionsNavigation.UseTabKey;
            grid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            if (_rowHeight > 0)
            {
                grid.RowTemplate.Height = _rowHeight;
            }
            GridControl.DrawFocusRect = FocusRectStyle != DrawFocusRectStyle.None;
        }

        internal void UpdateSortModes()
        {
            foreach (GridColumn column in Columns)
            {
                column.UpdateSortMode();
            }
        }

        internal override void OnGridCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = Grid;
            if (grid == null || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            object value = e.Value;
            GridColumn column = Columns.Find(grid.Columns[e.ColumnIndex]);
            string defaultText = column == null ? DefaultDisplayText(value) : column.DisplayFormat.GetDisplayText(value);
            string text = RaiseCustomColumnDisplayText(e.RowIndex, column, value, defaultText);
            var args = new RowCellCustomDrawEventArgs(e.RowIndex, column, value, text);
            CustomDrawCell?.Invoke(this, args);
            e.Value = args.DisplayText;
            e.FormattingApplied = true;
            CellFormatting?.Invoke(e.RowIndex, column?.FieldName, e.CellStyle);
        }

        /// <summary>
        /// Raised as a cell is formatted, with its style (a behaviour attached to the view sets it).
        /// </summary>
        internal event Action<int, string, DataGridViewCellStyle> CellFormatting;

        internal void OnGridCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            DataGridView grid = Grid;
            GridColumn column = grid == null || e.ColumnIndex < 0 ? null : Columns.Find(grid.Columns[e.ColumnIndex]);
            if (column != null)
            {
                OnCellPainting(e.RowIndex < 0 ? GridControl.InvalidRowHandle : e.RowIndex, column, e);
            }
        }

        internal void OnGridCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            DataGridView grid = Grid;
            GridColumn column = grid == null || e.ColumnIndex < 0 ? null : Columns.Find(grid.Columns[e.ColumnIndex]);
            if (column != null)
            {
                Size cellSize = grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Size;
                OnCellMouseClick(e.RowIndex < 0 ? GridControl.InvalidRowHandle : e.RowIndex, column, cellSize, e);
            }
        }

        internal void OnGridMouseClick(MouseEventArgs e)
        {
            Click?.Invoke(this, new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
        }

        internal void OnGridCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                _changedRow = e.RowIndex;
            }
        }

        internal void OnGridRowValidated(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle != _changedRow)
            {
                return;
            }
            _changedRow = GridControl.InvalidRowHandle;
            RowUpdated?.Invoke(this, new RowObjectEventArgs(rowHandle, GetRowItem(rowHandle)));
        }

        /// <summary>
        /// A combo box column's text editor offers the combo's items and raises its KeyDown.
        /// </summary>
        internal void OnGridEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridView grid = Grid;
            GridColumn column = grid?.CurrentCell == null ? null : Columns.Find(grid.Columns[grid.CurrentCell.ColumnIndex]);
            if (!(column?.ColumnEdit is RepositoryItemComboBox combo) || !(e.Control is TextBox editor))
            {
                return;
            }
            var items = new AutoCompleteStringCollection();
            foreach (object item in combo.Items)
            {
                items.Add(Convert.ToString(item));
            }
            editor.AutoCompleteCustomSource = items;
            editor.AutoCompleteSource = AutoCompleteSource.CustomSource;
            editor.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            editor.KeyDown -= combo.RaiseKeyDown;
            editor.KeyDown += combo.RaiseKeyDown;
        }

        internal void OnGridKeyDown(KeyEventArgs e)
        {
            DataGridView grid = Grid;
            if (grid == null)
            {
                return;
            }
            KeyDown?.Invoke(this, e);
            if (e.Handled)
            {
                return;
            }
            GridColumn column = grid.CurrentCell == null ? null : Columns.Find(grid.Columns[grid.CurrentCell.ColumnIndex]);
            OnCellKeyDown(FocusedRowHandle, column, e);
        }

        /// <summary>
        /// For a view built on this one: the grid view is about to paint the column's cell of the
        /// row, or its header for GridControl.InvalidRowHandle; setting e.Handled leaves the grid's
        /// own painting out.
        /// </summary>
        protected virtual void OnCellPainting(int rowHandle, GridColumn column, DataGridViewCellPaintingEventArgs e)
        {
        }

        /// <summary>
        /// For a view built on this one: a click on the column's cell of the row, or on its header
        /// for GridControl.InvalidRowHandle; e's location is in the cell, of cellSize.
        /// </summary>
        protected virtual void OnCellMouseClick(int rowHandle, GridColumn column, Size cellSize, MouseEventArgs e)
        {
        }

        /// <summary>
        /// For a view built on this one: a key pressed in the grid while the row is focused, the
        /// column that of the focused cell (null for none).
        /// </summary>
        protected virtual void OnCellKeyDown(int rowHandle, GridColumn column, KeyEventArgs e)
        {
        }
    }

    public class GridOptionsHint
    {
        private readonly GridView _view;
        private bool _showCellHints = true;

        internal GridOptionsHint(GridView view)
        {
            _view = view;
        }

        /// <summary>
        /// Whether a cell whose text is cut shows it whole as a tooltip.
        /// </summary>
        public bool ShowCellHints
        {
            get => _showCellHints;
            set
            {
                _showCellHints = value;
                _view.ApplyOptions();
            }
        }

        /// <summary>
        /// Kept only: the headers show no tooltips.
        /// </summary>
        public bool ShowColumnHeaderHints { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        internal GridOptionsBehavior()
        {
        }

        /// <summary>
        /// Whether the columns edited with a combo box's settings can be edited (the others never
        /// are).
        /// </summary>
        public bool Editable { get; set; } = true;

        /// <summary>
        /// Kept only: typing in the stand-in's grid searches nothing.
        /// </summary>
        public bool AllowIncrementalSearch { get; set; }

        /// <summary>
        /// Kept only: the stand-in's editable cells are edited as the grid view underneath edits them.
        /// </summary>
        public EditorShowMode EditorShowMode { get; set; }

        /// <summary>
        /// Kept only: the grid view underneath keeps its current row as its rows change.
        /// </summary>
        public bool KeepFocusedRowOnUpdate { get; set; }
    }

    public class GridOptionsFind
    {
        internal GridOptionsFind()
        {
        }

        /// <summary>
        /// Kept only: the stand-in has no find panel (ApplyFindFilter filters the rows).
        /// </summary>
        public bool AllowFindPanel { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        private readonly GridView _view;
        private bool _allowSort = true;
        private bool _allowColumnMoving = true;

        private bool _allowColumnResizing = true;

        internal GridOptionsCustomization(GridView view)
        {
            _view = view;
        }

        /// <summary>
        /// Whether the user can drag a header's edge to size its column.
        /// </summary>
        public bool AllowColumnResizing
        {
            get => _allowColumnResizing;
            set
            {
                _allowColumnResizing = value;
                _view.ApplyOptions();
            }
        }

        /// <summary>
        /// Kept only: the stand-in filters no rows.
        /// </summary>
        public bool AllowFilter { get; set; } = true;

        /// <summary>
        /// Kept only: the stand-in groups no rows.
        /// </summary>
        public bool AllowGroup { get; set; } = true;

        /// <summary>
        /// Whether a click on a header sorts by that column, for the columns that leave it to the
        /// view (OptionsColumn.AllowSort Default).
        /// </summary>
        public bool AllowSort
        {
            get => _allowSort;
            set
            {
                _allowSort = value;
                _view.UpdateSortModes();
            }
        }

        /// <summary>
        /// Whether the user can drag a header to another place.
        /// </summary>
        public bool AllowColumnMoving
        {
            get => _allowColumnMoving;
            set
            {
                _allowColumnMoving = value;
                _view.ApplyOptions();
            }
        }
    }

    public class GridOptionsNavigation
    {
        private readonly GridView _view;
        private bool _useTabKey = true;

        internal GridOptionsNavigation(GridView view)
        {
            _view = view;
        }

        /// <summary>
        /// Kept only: Enter ends the cell's editing and goes to the next row.
        /// </summary>
        public bool EnterMoveNextColumn { get; set; }

        /// <summary>
        /// True: Tab moves between the cells; false: it moves the focus to the next control.
        /// </summary>
        public bool UseTabKey
        {
            get => _useTabKey;
            set
            {
                _useTabKey = value;
                _view.ApplyOptions();
            }
        }
    }

    public class GridOptionsSelection
    {
        private readonly GridView _view;
        private bool _multiSelect;

        internal GridOptionsSelection(GridView view)
        {
            _view = view;
        }

        /// <summary>
        /// Kept only: the stand-in draws the focused cell as the rest of its row.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;

        /// <summary>
        /// Kept only: the focused row is drawn as the grid view draws it.
        /// </summary>
        public bool EnableAppearanceFocusedRow { get; set; } = true;

        /// <summary>
        /// Whether several rows can be selected (with Ctrl and Shift).
        /// </summary>
        public bool MultiSelect
        {
            get => _multiSelect;
            set
            {
                _multiSelect = value;
                _view.ApplyOptions();
            }
        }
    }

    public class GridOptionsMenu
    {
        internal GridOptionsMenu()
        {
        }

        /// <summary>
        /// Kept only: the stand-in's headers have no menu.
        /// </summary>
        public bool EnableColumnMenu { get; set; } = true;

        /// <summary>
        /// Kept only: the stand-in has no footer.
        /// </summary>
        public bool EnableFooterMenu { get; set; } = true;

        /// <summary>
        /// Kept only: the stand-in has no group panel.
        /// </summary>
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public class GridOptionsView
    {
        private readonly GridView _view;
        private bool _showColumnHeaders = true;
        private NewItemRowPosition _newItemRowPosition;

        internal GridOptionsView(GridView view)
        {
            _view = view;
        }

        /// <summary>
        /// Kept only: the stand-in has no group panel.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;

        /// <summary>
        /// Kept only: the stand-in has no filter panel.
        /// </summary>
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        public bool ShowColumnHeaders
        {
            get => _showColumnHeaders;
            set
            {
                _showColumnHeaders = value;
                _view.ApplyOptions();
            }
        }

        /// <summary>
        /// Kept only: the stand-in's grid has no indicator (row header) column.
        /// </summary>
        public bool ShowIndicator { get; set; } = true;

        /// <summary>
        /// Kept only: the stand-in shows no details.
        /// </summary>
        public bool ShowDetailButtons { get; set; } = true;

        /// <summary>
        /// Kept only: the rows are as tall as RowHeight makes them.
        /// </summary>
        public bool RowAutoHeight { get; set; }

        /// <summary>
        /// Kept only: the stand-in's cells show their editors' buttons as the grid view underneath does.
        /// </summary>
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>
        /// None: rows are added by the code only; otherwise an editable grid ends with a row for a
        /// new one.
        /// </summary>
        public NewItemRowPosition NewItemRowPosition
        {
            get => _newItemRowPosition;
            set
            {
                _newItemRowPosition = value;
                _view.ApplyOptions();
            }
        }
    }
}

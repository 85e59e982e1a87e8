// Stands in for DevExpress's DevExpress.XtraGrid.Views.Grid.GridView, its option groups and
// DrawFocusRectStyle, and DevExpress.XtraGrid.Views.Base's CustomDrawCell event (DevExpress is not to
// be used): a ColumnView of plain rows, never grouped. A cell shows its value as its column's
// DisplayFormat makes it text (an empty value as nothing), or the DisplayText a CustomColumnDisplayText
// handler gives it, then the one a CustomDrawCell handler gives that. Options the grid view underneath
// has no counterpart for are kept only; each says so. A view built on this one can paint cells and take
// their clicks and keys itself (OnCellPainting, OnCellMouseClick, OnCellKeyDown).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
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

    public class GridView : ColumnView
    {
        private DrawFocusRectStyle _focusRectStyle = DrawFocusRectStyle.CellFocus;

        public GridView()
        {
            OptionsBehavior = new GridOptionsBehavior();
            OptionsCustomization = new GridOptionsCustomization(this);
            OptionsNavigation = new GridOptionsNavigation(this);
            OptionsSelection = new GridOptionsSelection(this);
            OptionsMenu = new GridOptionsMenu();
            OptionsView = new GridOptionsView(this);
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

        internal void ApplyOptions()
        {
            DataGridView grid = Grid;
            if (grid == null)
            {
                return;
            }
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.MultiSelect = OptionsSelection.MultiSelect;
            grid.StandardTab = !OptionsNavigation.UseTabKey;
            grid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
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
        }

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

        internal void OnGridKeyDown(KeyEventArgs e)
        {
            DataGridView grid = Grid;
            if (grid == null)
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

    public class GridOptionsBehavior
    {
        internal GridOptionsBehavior()
        {
        }

        /// <summary>
        /// Kept only: the stand-in's grid is read-only.
        /// </summary>
        public bool Editable { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        private readonly GridView _view;
        private bool _allowSort = true;
        private bool _allowColumnMoving = true;

        internal GridOptionsCustomization(GridView view)
        {
            _view = view;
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
    }

    public class GridOptionsView
    {
        private readonly GridView _view;
        private bool _showColumnHeaders = true;

        internal GridOptionsView(GridView view)
        {
            _view = view;
        }

        /// <summary>
        /// Kept only: the stand-in has no group panel.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;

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
    }
}

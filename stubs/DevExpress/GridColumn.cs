// Stands in for DevExpress's DevExpress.XtraGrid.Columns.GridColumn, its collection, OptionsColumn and
// OptionsColumnFilter, and DevExpress.XtraGrid.ColumnSortMode (DevExpress is not to be used): a grid
// view's column showing one field of the data source, backed by a WinForms data grid view text column.
// A cell shows its value as DisplayFormat makes it text. A column whose ColumnEdit is a combo box's
// settings (not ReadOnly) is edited as text, its items offered as the text is typed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
        Default,
        Value,
        DisplayText,
        Custom
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private string _caption = string.Empty;
        private RepositoryItem _defaultEdit;
        private RepositoryItem _columnEdit;

        /// <summary>
        /// A column for the view's Columns.AddRange; FieldName names its field.
        /// </summary>
        public GridColumn()
            : this(string.Empty)
        {
        }

        internal GridColumn(string fieldName)
        {
            GridViewColumn = new DataGridViewTextBoxColumn
            {
                Name = fieldName,
                DataPropertyName = fieldName,
                HeaderText = fieldName
            };
            OptionsColumn = new OptionsColumn(this);
            OptionsFilter = new OptionsColumnFilter();
            DisplayFormat = new FormatInfo();
            AppearanceHeader = new AppearanceObject();
            AppearanceHeader.TextOptions.HAlignmentChanged += (s, e) => GridViewColumn.HeaderCell.Style.Alignment =
                AppearanceHeader.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
                : AppearanceHeader.TextOptions.HAlignment == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight
                : DataGridViewContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// The data source's field (column) the cells show.
        /// </summary>
        public string FieldName
        {
            get => GridViewColumn.DataPropertyName;
            set
            {
                GridViewColumn.DataPropertyName = value;
                GridViewColumn.Name = value;
                Caption = _caption;
            }
        }

        /// <summary>
        /// The header's text; while it is empty the header shows the field name.
        /// </summary>
        public string Caption
        {
            get => _caption;
            set
            {
                _caption = value ?? string.Empty;
                UpdateHeaderText();
            }
        }

        public bool Visible
        {
            get => GridViewColumn.Visible;
            set => GridViewColumn.Visible = value;
        }

        public int Width
        {
            get => GridViewColumn.Width;
            set => GridViewColumn.Width = value;
        }

        /// <summary>
        /// How the header's text is drawn: its horizontal alignment (TextOptions.HAlignment) is the
        /// header cell's; the rest is kept only.
        /// </summary>
        public AppearanceObject AppearanceHeader { get; }

        /// <summary>
        /// The column's place among the shown columns, -1 while it is hidden. Setting -1 hides the
        /// column and a value from 0 shows it, in the place it had: Mono's data grid view does not
        /// keep a column order set by code (DisplayIndex), so the stand-in moves no column.
        /// </summary>
        public int VisibleIndex
        {
            get
            {
                if (!Visible)
                {
                    return -1;
                }
                int index = 0;
                foreach (GridColumn other in OtherVisibleColumns())
                {
                    if (other.GridViewColumn.DisplayIndex < GridViewColumn.DisplayIndex)
                    {
                        index++;
                    }
                }
                return index;
            }
            set => Visible = value >= 0;
        }

        /// <summary>
        /// The type of the field in the view's data source; object while the source has no such field.
        /// </summary>
        public Type ColumnType => (View as ColumnView)?.GetFieldType(FieldName) ?? typeof(object);

        public string Name { get; set; }

        /// <summary>
        /// The cells' editor: a combo box's makes the cells editable (see the top); others are kept
        /// only, the cells shown as text.
        /// </summary>
        public RepositoryItem ColumnEdit
        {
            get => _columnEdit;
            set
            {
                _columnEdit = value;
                (View as GridView)?.ApplyOptions();
            }
        }

        internal bool IsEditable => _columnEdit is RepositoryItemComboBox combo && !combo.ReadOnly && OptionsColumn.AllowEdit;

        /// <summary>
        /// The editor the column's cells are edited with: ColumnEdit, or while it is null a text
        /// editor of the column's own.
        /// </summary>
        public RepositoryItem RealColumnEdit => ColumnEdit ?? (_defaultEdit ?? (_defaultEdit = new RepositoryItemTextEdit()));

        /// <summary>
        /// How the cells' values are made text.
        /// </summary>
        public FormatInfo DisplayFormat { get; }

        /// <summary>
        /// Kept only: the grid sorts by the cells' values whatever this says.
        /// </summary>
        public ColumnSortMode SortMode { get; set; }

        /// <summary>
        /// Kept only: the grid view underneath sorts by one column, as its header is clicked.
        /// </summary>
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }

        /// <summary>
        /// Kept only: the stand-in filters no rows by column.
        /// </summary>
        public ColumnFilterInfo FilterInfo { get; set; } = new ColumnFilterInfo();

        /// <summary>
        /// The header's tooltip.
        /// </summary>
        public string ToolTip
        {
            get => GridViewColumn.ToolTipText;
            set => GridViewColumn.ToolTipText = value;
        }

        public OptionsColumn OptionsColumn { get; }

        public OptionsColumnFilter OptionsFilter { get; }

        public BaseView View { get; internal set; }

        internal DataGridViewColumn GridViewColumn { get; }

        /// <summary>
        /// Widens or narrows the column to fit its header and the text of its cells.
        /// </summary>
        public void BestFit()
        {
            DataGridView grid = GridViewColumn.DataGridView;
            if (grid == null || !Visible)
            {
                return;
            }
            grid.AutoResizeColumn(GridViewColumn.Index, DataGridViewAutoSizeColumnMode.AllCells);
        }

        /// <summary>
        /// The header shows the caption (the field name while it is empty), or nothing while
        /// OptionsColumn.ShowCaption is off.
        /// </summary>
        internal void UpdateHeaderText()
        {
            GridViewColumn.HeaderText = !OptionsColumn.ShowCaption ? string.Empty : _caption.Length == 0 ? FieldName : _caption;
        }

        /// <summary>
        /// The header sorts on a click when the column allows it, or leaves it to the view (Default)
        /// and the view allows it.
        /// </summary>
        internal void UpdateSortMode()
        {
            bool allowSort = OptionsColumn.AllowSort == DefaultBoolean.Default
                ? (View as ColumnView)?.AllowSortByDefault ?? true
                : OptionsColumn.AllowSort == DefaultBoolean.True;
            GridViewColumn.SortMode = allowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
        }

        private List<GridColumn> OtherVisibleColumns()
        {
            var columns = new List<GridColumn>();
            if (View is ColumnView view)
            {
                foreach (GridColumn column in view.Columns)
                {
                    if (column != this && column.Visible)
                    {
                        columns.Add(column);
                    }
                }
            }
            return columns;
        }
    }

    public class OptionsColumn
    {
        private readonly GridColumn _owner;
        private DefaultBoolean _allowSort = DefaultBoolean.Default;
        private bool _allowEdit = true;
        private bool _showCaption = true;

        internal OptionsColumn(GridColumn owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Whether a click on the header sorts; Default leaves it to the view's AllowSort.
        /// </summary>
        public DefaultBoolean AllowSort
        {
            get => _allowSort;
            set
            {
                _allowSort = value;
                _owner.UpdateSortMode();
            }
        }

        /// <summary>
        /// Kept only: the stand-in groups no rows.
        /// </summary>
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;

        /// <summary>
        /// Kept only: the grid view underneath can focus any of its cells.
        /// </summary>
        public bool AllowFocus { get; set; } = true;

        /// <summary>
        /// Whether the user can resize the column.
        /// </summary>
        public bool AllowSize
        {
            get => _owner.GridViewColumn.Resizable != DataGridViewTriState.False;
            set => _owner.GridViewColumn.Resizable = value ? DataGridViewTriState.True : DataGridViewTriState.False;
        }

        /// <summary>
        /// Whether the column keeps its width as the grid is resized: it is not stretched to fill the
        /// grid.
        /// </summary>
        public bool FixedWidth
        {
            get => _owner.GridViewColumn.AutoSizeMode == DataGridViewAutoSizeColumnMode.None;
            set => _owner.GridViewColumn.AutoSizeMode = value ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.NotSet;
        }

        /// <summary>
        /// Kept only: whether headers can be dragged is the view's AllowColumnMoving, for all columns.
        /// </summary>
        public bool AllowMove { get; set; } = true;

        /// <summary>
        /// Whether the cells can be edited: false makes the grid view's column read-only (the
        /// stand-in's grid is read-only as a whole, so true changes nothing there).
        /// </summary>
        public bool AllowEdit
        {
            get => _allowEdit;
            set
            {
                _allowEdit = value;
                _owner.GridViewColumn.ReadOnly = !value;
            }
        }

        /// <summary>
        /// Whether the cells can't be changed: the grid view's column is read-only.
        /// </summary>
        public bool ReadOnly
        {
            get => _owner.GridViewColumn.ReadOnly;
            set => _owner.GridViewColumn.ReadOnly = value;
        }

        /// <summary>
        /// Whether the header shows the caption; false leaves it empty.
        /// </summary>
        public bool ShowCaption
        {
            get => _showCaption;
            set
            {
                _showCaption = value;
                _owner.UpdateHeaderText();
            }
        }
    }

    /// <summary>
    /// A column's filter condition; the stand-in keeps none.
    /// </summary>
    public class ColumnFilterInfo
    {
    }

    public class OptionsColumnFilter
    {
        internal OptionsColumnFilter()
        {
        }

        /// <summary>
        /// Kept only: the stand-in filters no rows.
        /// </summary>
        public bool AllowFilter { get; set; } = true;
    }

    /// <summary>
    /// A view's columns, in the order they were made.
    /// </summary>
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly ColumnView _view;
        private readonly List<GridColumn> _columns = new List<GridColumn>();

        internal GridColumnCollection(ColumnView view)
        {
            _view = view;
        }

        public int Count => _columns.Count;

        public GridColumn this[int index] => _columns[index];

        /// <summary>
        /// The column showing the field (ignoring case), or null.
        /// </summary>
        public GridColumn this[string fieldName]
        {
            get
            {
                foreach (GridColumn column in _columns)
                {
                    if (string.Equals(column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                    {
                        return column;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The column's place in the collection, -1 when it is not in it.
        /// </summary>
        public int IndexOf(GridColumn column) => _columns.IndexOf(column);

        public IEnumerator<GridColumn> GetEnumerator() => _columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Adds the columns made by their constructor, after the others.
        /// </summary>
        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns)
            {
                column.View = _view;
                column.UpdateSortMode();
                _columns.Add(column);
                _view.Grid?.Columns.Add(column.GridViewColumn);
            }
            (_view as GridView)?.ApplyOptions();
        }

        /// <summary>
        /// Adds a column showing the field, after the others.
        /// </summary>
        public GridColumn AddField(string fieldName)
        {
            GridColumn column = Add(fieldName);
            (_view as GridView)?.ApplyOptions();
            return column;
        }

        internal GridColumn Add(string fieldName)
        {
            var column = new GridColumn(fieldName) { View = _view };
            column.UpdateSortMode();
            _columns.Add(column);
            _view.Grid?.Columns.Add(column.GridViewColumn);
            return column;
        }

        internal void Clear()
        {
            DataGridView grid = _view.Grid;
            foreach (GridColumn column in _columns)
            {
                grid?.Columns.Remove(column.GridViewColumn);
                column.View = null;
            }
            _columns.Clear();
        }

        internal GridColumn Find(DataGridViewColumn gridViewColumn)
        {
            foreach (GridColumn column in _columns)
            {
                if (column.GridViewColumn == gridViewColumn)
                {
                    return column;
                }
            }
            return null;
        }
    }
}

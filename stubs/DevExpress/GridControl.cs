// Stands in for DevExpress's DevExpress.XtraGrid.GridControl, its ViewRepositoryCollection and
// DevExpress.XtraEditors.ControlNavigator (DevExpress is not to be used): a WinForms data grid view
// (read-only, whole rows selected, no row headers) showing DataSource through its MainView, which
// decides the columns, the focus and the selection. The grid keeps its own binding context, so it
// binds with or without a form around it. The mouse and key events of the grid view underneath are
// raised as the control's own, at the control's coordinates.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>
        /// The handle of no row: what FocusedRowHandle says when the view has no row.
        /// </summary>
        public const int InvalidRowHandle = int.MinValue;

        private readonly InnerDataGridView _grid;
        private object _dataSource;
        private BaseView _mainView;

        public GridControl()
        {
            _grid = new InnerDataGridView(this)
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AutoGenerateColumns = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.FixedSingle
            };
            // A value the cell can't show is drawn as best it can, with no message box.
            _grid.DataError += (s, e) => e.ThrowException = false;
            _grid.CellFormatting += (s, e) => (_mainView as ColumnView)?.OnGridCellFormatting(e);
            _grid.CurrentCellChanged += (s, e) => (_mainView as ColumnView)?.OnGridCurrentCellChanged();
            _grid.SizeChanged += (s, e) => (_mainView as ColumnView)?.ShowFocusedRow();
            _grid.RowsAdded += (s, e) => (_mainView as ColumnView)?.CheckFocusedRow();
            _grid.RowsRemoved += (s, e) => (_mainView as ColumnView)?.CheckFocusedRow();
            _grid.DataBindingComplete += (s, e) => (_mainView as ColumnView)?.CheckFocusedRow();
            _grid.DataBindingComplete += (s, e) => (_mainView as ColumnView)?.ApplyRowFilter();
            _grid.SelectionChanged += (s, e) => (_mainView as ColumnView)?.OnGridSelectionChanged();
            _grid.CellPainting += (s, e) => (_mainView as GridView)?.OnGridCellPainting(e);
            _grid.CellMouseClick += (s, e) =>
            {
                // A header's click comes as ColumnHeaderMouseClick (Mono's grid view tells it only so).
                if (e.RowIndex >= 0)
                {
                    (_mainView as GridView)?.OnGridCellMouseClick(e);
                }
            };
            _grid.ColumnHeaderMouseClick += (s, e) => (_mainView as GridView)?.OnGridCellMouseClick(e);
            _grid.GotFocus += (s, e) => _mainView?.OnGotFocus();
            _grid.DoubleClick += (s, e) =>
            {
                _mainView?.OnDoubleClick();
                OnDoubleClick(e);
            };
            _grid.Click += (s, e) => OnClick(e);
            _grid.MouseClick += (s, e) => (_mainView as GridView)?.OnGridMouseClick(e);
            _grid.CellValueChanged += (s, e) => (_mainView as GridView)?.OnGridCellValueChanged(e);
            _grid.RowValidated += (s, e) => (_mainView as GridView)?.OnGridRowValidated(e.RowIndex);
            _grid.EditingControlShowing += (s, e) => (_mainView as GridView)?.OnGridEditingControlShowing(e);
            _grid.MouseDown += (s, e) => OnMouseDown(e);
            _grid.MouseUp += (s, e) => OnMouseUp(e);
            _grid.MouseClick += (s, e) => OnMouseClick(e);
            _grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            _grid.KeyDown += (s, e) => (_mainView as GridView)?.OnGridKeyDown(e);
            _grid.KeyDown += (s, e) => OnKeyDown(e);
            _grid.KeyUp += (s, e) => OnKeyUp(e);
            _grid.KeyPress += (s, e) => OnKeyPress(e);
            Controls.Add(_grid);
            BindingContext = new BindingContext();
            // The focus goes to the grid view.
            SetStyle(ControlStyles.Selectable, false);
            ViewCollection = new ViewRepositoryCollection();
            EmbeddedNavigator = new ControlNavigator();
        }

        /// <summary>
        /// Raised when DataSource is set to another object.
        /// </summary>
        public event EventHandler DataSourceChanged;

        /// <summary>
        /// A DataTable (or DataView, or another list the grid view binds to); null shows no rows.
        /// Setting it rebinds the grid: a view without columns then makes one a field (as
        /// PopulateColumns), and the focus goes to the first row.
        /// </summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                if (ReferenceEquals(_dataSource, value))
                {
                    return;
                }
                _dataSource = value;
                (_mainView as ColumnView)?.OnDataSourceChanging();
                _grid.DataSource = value;
                (_mainView as ColumnView)?.OnDataSourceChanged();
                DataSourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The view the grid shows; setting it ties the view to this control.
        /// </summary>
        public BaseView MainView
        {
            get => _mainView;
            set
            {
                if (_mainView == value)
                {
                    return;
                }
                _mainView = value;
                if (value == null)
                {
                    return;
                }
                if (!ViewCollection.Contains(value))
                {
                    ViewCollection.Add(value);
                }
                if (value.GridControl != this)
                {
                    value.GridControl = this;
                }
                value.OnAttached();
            }
        }

        public ViewRepositoryCollection ViewCollection { get; }

        /// <summary>
        /// The editors' settings the columns use.
        /// </summary>
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();

        /// <summary>
        /// Kept only: the stand-in shows no navigator.
        /// </summary>
        public ControlNavigator EmbeddedNavigator { get; }

        internal DataGridView Grid => _grid;

        protected override Size DefaultSize => new Size(400, 200);

        internal bool DrawFocusRect
        {
            get => _grid.DrawFocusRect;
            set
            {
                _grid.DrawFocusRect = value;
                _grid.Invalidate();
            }
        }

        /// <summary>
        /// Shows the data source's rows again. A list that tells of its changes (a DataTable, a
        /// DataView) already shows its rows as they are, so the grid is only repainted (for values
        /// changed inside the row's objects); another list is read again, the focus kept.
        /// </summary>
        public void RefreshDataSource()
        {
            if (_dataSource != null && !(ListBindingHelper.GetList(_dataSource) is IBindingList))
            {
                var view = _mainView as ColumnView;
                view?.OnGridRebinding();
                try
                {
                    ((CurrencyManager)BindingContext[_dataSource]).Refresh();
                }
                finally
                {
                    view?.OnGridRebound();
                }
            }
            _grid.Invalidate();
        }

        /// <summary>
        /// The main view is not laid out again until the EndUpdate that closes this.
        /// </summary>
        public void BeginUpdate()
        {
            _mainView?.BeginUpdate();
        }

        public void EndUpdate()
        {
            _mainView?.EndUpdate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// The grid view's rows go with it: the view tells of no focus change for that.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                (_mainView as ColumnView)?.OnGridDisposing();
            }
            base.Dispose(disposing);
        }

        private sealed class InnerDataGridView : DataGridView
        {
            private readonly GridControl _owner;

            public InnerDataGridView(GridControl owner)
            {
                _owner = owner;
            }

            public bool DrawFocusRect { get; set; } = true;

            protected override bool ShowFocusCues => DrawFocusRect && base.ShowFocusCues;

            /// <summary>
            /// Mono's data grid view binds its rows again here; the view keeps its focus across it.
            /// </summary>
            protected override void OnHandleCreated(EventArgs e)
            {
                var view = _owner._mainView as ColumnView;
                view?.OnGridRebinding();
                try
                {
                    base.OnHandleCreated(e);
                }
                finally
                {
                    view?.OnGridRebound();
                }
            }
        }
    }
}

namespace DevExpress.XtraGrid.Repository
{
    /// <summary>
    /// The views kept by a grid control; a view whose GridControl is set joins it.
    /// </summary>
    public class ViewRepositoryCollection : System.Collections.ObjectModel.Collection<BaseView>
    {
        internal ViewRepositoryCollection()
        {
        }

        public void AddRange(BaseView[] views)
        {
            foreach (BaseView view in views)
            {
                if (!Contains(view))
                {
                    Add(view);
                }
            }
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Stands in for DevExpress's ControlNavigator, the record navigator a grid can show under its
    /// rows; the stand-in's grid shows none, so this is a control that is never placed.
    /// </summary>
    public class ControlNavigator : Control
    {
    }
}

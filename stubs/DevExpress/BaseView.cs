// Stands in for DevExpress's DevExpress.XtraGrid.Views.Base.BaseView (DevExpress is not to be used): a
// view of a GridControl's data, tied to the control by GridControl. The view a control shows is its
// MainView; a view set on a control that has none becomes it. GotFocus is raised as the grid takes the
// focus.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;
        private int _updateCount;
        private DataGridView _suspendedGrid;

        public event EventHandler DoubleClick;

        public event EventHandler GotFocus;

        public GridControl GridControl
        {
            get => _gridControl;
            set
            {
                if (_gridControl == value)
                {
                    return;
                }
                GridControl old = _gridControl;
                _gridControl = value;
                if (old != null && old.MainView == this)
                {
                    old.MainView = null;
                }
                if (value == null)
                {
                    return;
                }
                if (!value.ViewCollection.Contains(this))
                {
                    value.ViewCollection.Add(this);
                }
                if (value.MainView == null)
                {
                    value.MainView = this;
                }
                else if (value.MainView == this)
                {
                    OnAttached();
                }
            }
        }

        public string Name { get; set; }

        /// <summary>
        /// The number of rows the view shows.
        /// </summary>
        public abstract int RowCount { get; }

        /// <summary>
        /// The grid view underneath, while this is its control's MainView.
        /// </summary>
        internal DataGridView Grid => _gridControl != null && _gridControl.MainView == this ? _gridControl.Grid : null;

        /// <summary>
        /// The view is not laid out again between BeginUpdate and the EndUpdate that closes it.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCount++;
            if (_updateCount == 1 && Grid != null)
            {
                _suspendedGrid = Grid;
                _suspendedGrid.SuspendLayout();
            }
        }

        public void EndUpdate()
        {
            if (_updateCount == 0)
            {
                return;
            }
            _updateCount--;
            if (_updateCount == 0 && _suspendedGrid != null)
            {
                _suspendedGrid.ResumeLayout();
                _suspendedGrid.Invalidate();
                _suspendedGrid = null;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// The view became its control's MainView: the grid view takes its columns and options.
        /// </summary>
        internal abstract void OnAttached();

        internal void OnDoubleClick()
        {
            DoubleClick?.Invoke(this, EventArgs.Empty);
        }

        internal void OnGotFocus()
        {
            GotFocus?.Invoke(this, EventArgs.Empty);
        }
    }
}

// Stands in for DevExpress's DevExpress.XtraEditors.SplitContainerControl (DevExpress is not to be
// used): a WinForms split container of two panels. Horizontal (the default) puts them side by side;
// SplitterPosition is Panel1's width (or height), kept as the control is resized. A position set while
// the control is too small for it is taken once the control is big enough.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SplitContainerControl : SplitContainer
    {
        private int _pendingPosition = -1;

        public SplitContainerControl()
        {
            FixedPanel = FixedPanel.Panel1;
        }

        /// <summary>
        /// True: the panels side by side, split by a vertical bar; false: one above the other.
        /// </summary>
        public bool Horizontal
        {
            get => Orientation == Orientation.Vertical;
            set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal;
        }

        public int SplitterPosition
        {
            get => _pendingPosition >= 0 ? _pendingPosition : SplitterDistance;
            set
            {
                _pendingPosition = value;
                ApplyPosition();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyPosition();
        }

        private void ApplyPosition()
        {
            int length = Horizontal ? Width : Height;
            if (_pendingPosition >= 0 && _pendingPosition + SplitterWidth + Panel2MinSize <= length)
            {
                SplitterDistance = _pendingPosition;
                _pendingPosition = -1;
            }
        }
    }
}

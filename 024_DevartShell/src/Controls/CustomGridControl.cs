using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// The grid of the dialogs and pages.
    /// </summary>
    public class CustomGridControl : GridControl
    {
        /// <summary>
        /// Kept only: the grid shows no pages.
        /// </summary>
        public int CurrentPageOffset { get; set; }

        /// <summary>
        /// Kept only: a cell's editor opens as the grid opens it.
        /// </summary>
        public bool EditImmediatelly { get; set; }

        /// <summary>
        /// The grid's context menu (none when null).
        /// </summary>
        public ContextMenuStrip PopupMenu
        {
            get => ContextMenuStrip;
            set => ContextMenuStrip = value;
        }

        /// <summary>
        /// Kept only: a disabled grid paints as WinForms paints it.
        /// </summary>
        public bool UseDisabledStatePainter { get; set; }
    }
}

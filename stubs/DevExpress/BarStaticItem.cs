// Stands in for DevExpress's DevExpress.XtraBars.BarStaticItem (DevExpress is not to be used): a
// caption on a bar (a WinForms tool strip label), aligned as TextAlignment says.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    public class BarStaticItem : BarItem
    {
        private StringAlignment _textAlignment = StringAlignment.Center;

        /// <summary>
        /// Kept only: a tool strip label has no border.
        /// </summary>
        public BorderStyles Border { get; set; }

        public StringAlignment TextAlignment
        {
            get => _textAlignment;
            set
            {
                _textAlignment = value;
                UpdateToolStripItems();
            }
        }

        internal override ToolStripItem NewToolStripItem(bool inMenu)
        {
            return inMenu ? base.NewToolStripItem(true) : new ToolStripLabel();
        }

        internal override void UpdateToolStripItem(ToolStripItem item)
        {
            base.UpdateToolStripItem(item);
            item.TextAlign = _textAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft
                : _textAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
        }
    }
}

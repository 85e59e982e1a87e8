/*
 * Paints a caption at the left, centre or right of the control, with a horizontal line through the
 * middle on each side that has room. Resizing repaints it.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace Devart.Windows.Forms
{
    /// <summary>
    /// A caption over a part of a page, with a line after it to the right edge.
    /// </summary>
    public class DSeparator : Control
    {
        private readonly HorzAlignment alignment;

        public DSeparator(string text, HorzAlignment alignment)
        {
            this.alignment = alignment;
            Text = text;
            Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // One line of text plus a small margin high; it stretches with its parent's width.
            Height = Font.Height + 4;
            // Not selectable, so tabbing skips it.
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size textSize = TextRenderer.MeasureText(e.Graphics, Text, Font);
            int x = alignment == HorzAlignment.Center ? (Width - textSize.Width) / 2 : alignment == HorzAlignment.Far ? Width - textSize.Width : 0;
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(x, (Height - textSize.Height) / 2), ForeColor);
            int y = Height / 2;
            // A 4-pixel gap separates text and line. For example, centred text 60 wide in 200
            // starts at 70, with lines from 0 to 66 and from 134 to 200.
            if (x > 4)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, x - 4, y);
            }
            if (x + textSize.Width + 4 < Width)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, x + textSize.Width + 4, y, Width, y);
            }
        }
    }
}

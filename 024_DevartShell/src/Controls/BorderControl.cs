using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// A panel with a thin border inside its padding, around the control it holds (a grid).
    /// </summary>
    public class BorderControl : Panel
    {
        public BorderControl()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}

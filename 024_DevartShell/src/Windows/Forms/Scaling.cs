using System.Drawing;
using System.Windows.Forms;

namespace Devart.Windows.Forms
{
    public static class Scaling
    {
        /// <summary>
        /// The control (a container) scales its children by the mode, from the sizes they were
        /// laid out at (the default font, 96 dpi).
        /// </summary>
        public static void AutoScale(Control control, AutoScaleMode mode)
        {
            if (control is ContainerControl container)
            {
                container.AutoScaleDimensions = mode == AutoScaleMode.Dpi ? new SizeF(96f, 96f) : new SizeF(6f, 13f);
                container.AutoScaleMode = mode;
            }
        }
    }
}

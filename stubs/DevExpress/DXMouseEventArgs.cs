// Stands in for DevExpress's DevExpress.Utils.DXMouseEventArgs (DevExpress is not to be used): the mouse
// event the grid views raise as their Click.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta)
        {
        }

        /// <summary>
        /// Set by a handler that took the event.
        /// </summary>
        public bool Handled { get; set; }
    }
}

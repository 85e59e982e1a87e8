using System.Windows.Forms;

namespace Devart.Windows.Forms
{
    /// <summary>
    /// A wait overlay shown (or about to be) over a control, until WaitOverlayControl.Close.
    /// </summary>
    public class WaitOverlayControlHandle
    {
        internal Timer Timer;

        internal Control Overlay;
    }
}

using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.Windows.Forms
{
    /// <summary>
    /// Covers a control with a "please wait" panel while it is busy, once the work has lasted the
    /// delay given (so a quick one shows nothing).
    /// </summary>
    public static class WaitOverlayControl
    {
        public static WaitOverlayControlHandle Show(Control control, int delay)
        {
            var handle = new WaitOverlayControlHandle { Timer = new Timer { Interval = delay } };
            handle.Timer.Tick += (s, e) =>
            {
                handle.Timer.Stop();
                if (control.IsDisposed)
                {
                    return;
                }
                handle.Overlay = new Label
                {
                    Name = "waitOverlay",
                    Text = ShellSR.PleaseWait,
                    TextAlign = ContentAlignment.MiddleCenter,
                    BackColor = SystemColors.Control,
                    Dock = DockStyle.Fill
                };
                control.Controls.Add(handle.Overlay);
                handle.Overlay.BringToFront();
            };
            handle.Timer.Start();
            return handle;
        }

        /// <summary>
        /// Takes the overlay away (or keeps it from showing) and forgets the handle.
        /// </summary>
        public static void Close(ref WaitOverlayControlHandle handle)
        {
            if (handle == null)
            {
                return;
            }
            handle.Timer.Stop();
            handle.Timer.Dispose();
            handle.Overlay?.Dispose();
            handle = null;
        }
    }
}

using System.Windows.Forms;

namespace Devart.Shell
{
    /// <summary>
    /// A tool window of the main window and the control it hosts.
    /// </summary>
    public interface IToolWindow : IWindow
    {
        Control HostedControl { get; }

        /// <summary>
        /// Whether the tool window is the one its panel shows.
        /// </summary>
        bool Visible { get; }

        void Show();
    }
}

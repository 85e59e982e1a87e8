namespace Devart.Shell
{
    /// <summary>
    /// A window of the main window (a tool window).
    /// </summary>
    public interface IWindow
    {
        /// <summary>
        /// Brings the window forward without moving the focus to it.
        /// </summary>
        void ShowNoActivate();
    }
}

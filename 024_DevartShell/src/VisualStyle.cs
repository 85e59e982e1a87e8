namespace Devart.Shell
{
    /// <summary>
    /// The skins the main window can take; it draws with the WinForms default.
    /// </summary>
    public enum VisualStyle
    {
        Default
    }

    public static class VisualStyleConstants
    {
        /// <summary>
        /// The font of the tool windows' tabs and lists.
        /// </summary>
        public static System.Drawing.Font FontUI => System.Windows.Forms.Control.DefaultFont;
    }

    public static class VisualStyleExtensions
    {
        public static string GetDisplayName(this VisualStyle style) => style.ToString();
    }
}

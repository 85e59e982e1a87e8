namespace Devart.Shell
{
    /// <summary>
    /// The side of the main window a tool window's panel is docked to.
    /// </summary>
    public enum DockingSide
    {
        Left,
        Right,

        /// <summary>
        /// Along the bottom, the main window's whole width.
        /// </summary>
        Bottom
    }
}

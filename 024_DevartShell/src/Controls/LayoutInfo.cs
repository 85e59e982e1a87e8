namespace Devart.Shell.Controls
{
    /// <summary>
    /// How a SizeableDialog's parts are laid out.
    /// </summary>
    public enum LayoutInfo
    {
        Vertical,
        Horizontal
    }
}

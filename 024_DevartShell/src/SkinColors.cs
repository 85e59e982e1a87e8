namespace Devart.Shell
{
    /// <summary>
    /// The kinds of color a skin gives.
    /// </summary>
    public enum SkinColors
    {
        ControlBackColor,
        NormalText
    }
}

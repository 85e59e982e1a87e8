namespace Devart.Shell
{
    /// <summary>
    /// The skin of the shell's windows (VisualStyle).
    /// </summary>
    public interface IVisualStyleService
    {
        /// <summary>
        /// The skin's color of that kind.
        /// </summary>
        System.Drawing.Color GetColor(SkinColors color);
    }
}

namespace Devart.Shell
{
    /// <summary>
    /// The skin of the shell's windows (VisualStyle).
    /// </summary>
    public interface IVisualStyleService
    {
    }
}

namespace Devart.Shell.Drawing
{
    /// <summary>
    /// An image of the shell's image list, by index.
    /// </summary>
    public class ImageDescriptor
    {
        public ImageDescriptor(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }
}

namespace Devart.Shell
{
    /// <summary>
    /// The images of the shell's lists and trees, by id.
    /// </summary>
    public interface IImageRepository
    {
        int GetImageIndex(int imageId);
    }
}

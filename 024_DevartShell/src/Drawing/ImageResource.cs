using System.Drawing;

namespace Devart.Shell.Drawing
{
    /// <summary>
    /// An image that controls show. The shell's image list is not here: an image asked for by its
    /// descriptor is a blank placeholder.
    /// </summary>
    public class ImageResource
    {
        private ImageResource(Image image)
        {
            Image = image;
        }

        public Image Image { get; }

        public static explicit operator ImageResource(ImageDescriptor descriptor) => new ImageResource(new Bitmap(16, 16));

        public static implicit operator Image(ImageResource resource) => resource.Image;
    }
}

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
    /// <summary>
    /// The images that lists and trees show, by name: blank placeholders, one a name.
    /// </summary>
    public class ImageService : IImageRepository
    {
        private readonly Dictionary<string, int> indexes = new Dictionary<string, int>();

        public ImageList ImageList { get; } = new ImageList();

        /// <summary>
        /// The index of the image of that id.
        /// </summary>
        public int GetImageIndex(int imageId)
        {
            return GetImageIndex(imageId.ToString(), -1);
        }

        /// <summary>
        /// The image of that id.
        /// </summary>
        public Image GetImage(int imageId)
        {
            return ImageList.Images[GetImageIndex(imageId)];
        }

        /// <summary>
        /// The index of the image of that name (with the overlay given, or -1 for none).
        /// </summary>
        public int GetImageIndex(string name, int overlayIndex)
        {
            string key = overlayIndex < 0 ? name : name + "+" + overlayIndex;
            if (!indexes.TryGetValue(key, out int index))
            {
                ImageList.Images.Add(new Bitmap(16, 16));
                indexes.Add(key, index = ImageList.Images.Count - 1);
            }
            return index;
        }
    }
}

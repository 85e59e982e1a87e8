using System.Windows.Forms;

namespace Devart.Windows.Forms
{
    public static class Paddings
    {
        /// <summary>
        /// The space around a document's or dialog's content.
        /// </summary>
        public static Padding DefaultPadding => new Padding(8);

        /// <summary>
        /// The space around a control of a page.
        /// </summary>
        public static Padding DefaultMargin => new Padding(3);
    }
}

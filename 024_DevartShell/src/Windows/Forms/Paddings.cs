using System.Windows.Forms;

namespace Devart.Windows.Forms
{
    public static class Paddings
    {
        /// <summary>
        /// The space around a document's or dialog's content.
        /// </summary>
        public static Padding DefaultPadding => new Padding(8);
    }
}

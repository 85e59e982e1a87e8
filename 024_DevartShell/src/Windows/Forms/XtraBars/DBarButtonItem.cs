using DevExpress.XtraBars;

namespace Devart.Windows.Forms.XtraBars
{
    /// <summary>
    /// The bar and menu button of the tool windows' bars.
    /// </summary>
    public class DBarButtonItem : BarButtonItem
    {
    }
}

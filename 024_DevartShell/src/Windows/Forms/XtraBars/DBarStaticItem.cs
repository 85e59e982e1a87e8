using DevExpress.XtraBars;

namespace Devart.Windows.Forms.XtraBars
{
    /// <summary>
    /// A caption on the tool windows' bars.
    /// </summary>
    public class DBarStaticItem : BarStaticItem
    {
    }
}

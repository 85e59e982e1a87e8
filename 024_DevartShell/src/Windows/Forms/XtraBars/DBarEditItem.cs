using DevExpress.XtraBars;

namespace Devart.Windows.Forms.XtraBars
{
    /// <summary>
    /// An editor on the tool windows' bars.
    /// </summary>
    public class DBarEditItem : BarEditItem
    {
    }
}

using DevExpress.XtraBars;

namespace Devart.Windows.Forms.XtraBars
{
    /// <summary>
    /// A bar of the tool windows.
    /// </summary>
    public class DBar : Bar
    {
    }
}

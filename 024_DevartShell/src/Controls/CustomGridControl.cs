using DevExpress.XtraGrid;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// The grid of the dialogs and pages.
    /// </summary>
    public class CustomGridControl : GridControl
    {
    }
}

using DevExpress.XtraEditors;

namespace Devart.Windows.Forms.XtraEditors
{
    /// <summary>
    /// The date editor of the dialogs and pages.
    /// </summary>
    public class DDateEdit : DateEdit
    {
    }
}

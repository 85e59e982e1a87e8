using DevExpress.XtraEditors;

namespace Devart.Windows.Forms.XtraEditors
{
    /// <summary>
    /// The check box of the dialogs and pages, sized to its text.
    /// </summary>
    public class DCheckEdit : CheckEdit
    {
        public DCheckEdit()
        {
            AutoSize = true;
        }
    }
}

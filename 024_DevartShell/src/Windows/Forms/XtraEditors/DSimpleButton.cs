using DevExpress.XtraEditors;

namespace Devart.Windows.Forms.XtraEditors
{
    /// <summary>
    /// The push button of the dialogs and pages, sized to its text.
    /// </summary>
    public class DSimpleButton : SimpleButton
    {
        public DSimpleButton()
        {
            AutoSize = true;
        }
    }
}

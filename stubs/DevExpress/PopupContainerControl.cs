// Stands in for DevExpress's DevExpress.XtraEditors.PopupContainerControl (DevExpress is not to be used):
// a WinForms panel holding what a PopupContainerEdit shows in its popup.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class PopupContainerControl : Panel
    {
    }
}

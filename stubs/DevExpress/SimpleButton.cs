// Stands in for DevExpress's DevExpress.XtraEditors.SimpleButton (DevExpress is not to be used): a
// WinForms push button.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
    }
}

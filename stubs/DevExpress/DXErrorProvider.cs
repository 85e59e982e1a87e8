// Stands in for DevExpress's DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider (DevExpress is not
// to be used): a WinForms error provider, showing an error icon by each control given an error text
// (its tooltip the text).
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : ErrorProvider
    {
        public DXErrorProvider()
        {
        }

        public DXErrorProvider(ContainerControl parentControl)
            : base(parentControl)
        {
        }

        /// <summary>
        /// Takes every control's error away.
        /// </summary>
        public void ClearErrors()
        {
            Clear();
        }
    }
}

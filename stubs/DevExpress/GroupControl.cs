// Stands in for DevExpress's DevExpress.XtraEditors.GroupControl (DevExpress is not to be used): a
// WinForms group box, a container whose Text is the caption drawn on its top edge; its
// BeginInit/EndInit (the designer's) do nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

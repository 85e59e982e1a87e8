// Stands in for DevExpress's DevExpress.XtraTab.XtraTabPage (DevExpress is not to be used): a page of an
// XtraTabControl, a WinForms tab page (Text, Controls, AutoScroll are the tab page's). Which page is on
// show is the tab control's to say: the selected page stays visible when Visible is set to false.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public new bool Visible
        {
            get => base.Visible;
            set
            {
                if (!value && Parent is TabControl tabControl && tabControl.SelectedTab == this)
                {
                    return;
                }
                base.Visible = value;
            }
        }
    }
}

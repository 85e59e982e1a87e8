// Stands in for DevExpress's DevExpress.XtraBars.StandaloneBarDockControl (DevExpress is not to be
// used): a place on a form for the bars docked Standalone in it, as tall as they are.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class StandaloneBarDockControl : Panel
    {
        public StandaloneBarDockControl()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }
    }
}

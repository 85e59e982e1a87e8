// Stands in for DevExpress's DevExpress.XtraEditors.SimpleButton (DevExpress is not to be used): a
// WinForms push button whose text is drawn in its font with Appearance.FontStyleDelta's style.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
        private Font _baseFont;

        public SimpleButton()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) =>
            {
                _baseFont = _baseFont ?? Font;
                Font = Appearance.FontStyleDelta == FontStyle.Regular ? _baseFont : new Font(_baseFont, Appearance.FontStyleDelta);
            };
        }

        public AppearanceObject Appearance { get; }
    }
}

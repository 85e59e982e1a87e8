using System.Windows.Forms;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// A dialog with a help topic: F1 shows the topic of HelpKeyword.
    /// </summary>
    public class SizeableDialog : Form
    {
        public SizeableDialog()
        {
            KeyPreview = true;
        }

        public string HelpKeyword { get; set; }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            if (!string.IsNullOrEmpty(HelpKeyword))
            {
                ServiceManager.Help.ShowHelpFromF1Keyword(HelpKeyword);
                hevent.Handled = true;
            }
            base.OnHelpRequested(hevent);
        }
    }
}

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

        /// <summary>
        /// How the dialog's parts are laid out: one under another (Vertical) or side by side; the
        /// dialogs lay their controls out themselves, so it is kept only.
        /// </summary>
        public LayoutInfo LayoutInfo { get; set; }

        /// <summary>
        /// Fits the controls to the dialog's size once it is loaded.
        /// </summary>
        protected virtual void AdjustControls()
        {
        }

        protected override void OnLoad(System.EventArgs e)
        {
            AdjustControls();
            base.OnLoad(e);
        }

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

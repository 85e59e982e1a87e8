using System.Windows.Forms;

namespace Devart.Shell.Wizards
{
    /// <summary>
    /// A page of a wizard. The wizard calls LoadState as the page is shown and SaveState as it is
    /// left forward; the page enables Next while CanContinue holds.
    /// </summary>
    public class WizardPage : UserControl
    {
        public WizardPage(IWizard wizard)
        {
            Wizard = wizard;
        }

        protected IWizard Wizard { get; }

        /// <summary>
        /// True while LoadStateInternal runs: changes the page makes to its controls then are not
        /// the user's.
        /// </summary>
        protected bool IsLoading { get; private set; }

        /// <summary>
        /// Whether the wizard may go on from the page.
        /// </summary>
        protected virtual bool CanContinue => true;

        /// <summary>
        /// Fills the page from the wizard as it is shown (reload: shown again after Back).
        /// </summary>
        public void LoadState(bool reload)
        {
            IsLoading = true;
            try
            {
                LoadStateInternal(reload);
            }
            finally
            {
                IsLoading = false;
            }
            UpdateButtons();
        }

        protected virtual void LoadStateInternal(bool reload)
        {
        }

        /// <summary>
        /// Gives the page's values to the wizard as the page is left forward.
        /// </summary>
        public virtual void SaveState()
        {
        }

        protected virtual void UpdateButtons()
        {
            Wizard.SetButtonsState(WizardButtons.Next, CanContinue);
        }
    }
}

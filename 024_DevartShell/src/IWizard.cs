using Devart.Shell.Wizards;

namespace Devart.Shell
{
    /// <summary>
    /// A wizard: its pages are shown one after another, and the last one runs its work.
    /// </summary>
    public interface IWizard
    {
        string Name { get; }

        /// <summary>
        /// Sets the wizard's property of that name (e.g. "ConnectionSupport") before Execute.
        /// </summary>
        void SetProperty(string propertyName, object value);

        /// <summary>
        /// Shows the wizard from its first page.
        /// </summary>
        void Execute();

        /// <summary>
        /// Enables or disables the buttons as the current page asks; Next stands for the button
        /// that goes on (Next, or the action on the last page before the work).
        /// </summary>
        void SetButtonsState(WizardButtons buttons, bool enabled);
    }
}

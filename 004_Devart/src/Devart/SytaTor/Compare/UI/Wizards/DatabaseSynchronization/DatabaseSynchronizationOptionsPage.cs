using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization
{
	/// <summary>
	/// The synchronization's options (the wizard's copy), through the provider's synchronization
	/// option controller, with the synchronization as its context.
	/// </summary>
	public class DatabaseSynchronizationOptionsPage<T> : WizardPage where T : IComparisonObject
	{
		private readonly OptionsEditControl optionsEditControl = new OptionsEditControl { Name = "optionsEditControl", Dock = DockStyle.Fill, ShowDescriptions = true };

		public DatabaseSynchronizationOptionsPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(optionsEditControl);
			// The output page chooses what becomes of the script.
			optionsEditControl.HiddenOptions.Add("SynchronizeType");
			optionsEditControl.HiddenOptions.Add("SynchronizationFileName");
			optionsEditControl.OptionChanged += (s, e) => OnOptionChanged(e.Value);
		}

		protected OptionsEditControl OptionsEditControl => optionsEditControl;

		/// <summary>
		/// The name of the provider's option group these options belong to.
		/// </summary>
		protected virtual string OptionsId => null;

		/// <summary>
		/// The name the option controller is registered under.
		/// </summary>
		protected virtual string OptionGroupControllerName => "SchemaSynchronizationOptionGroupController";

		protected DatabaseSynchronizationWizard<T> DatabaseSynchronizationWizard => (DatabaseSynchronizationWizard<T>)Wizard;

		protected virtual void OnOptionChanged(string name)
		{
		}

		protected override void LoadStateInternal(bool reload)
		{
			DatabaseSynchronizationWizard<T> wizard = DatabaseSynchronizationWizard;
			optionsEditControl.LoadOptions(wizard.Options, OptionsEditControl.ResolveController(wizard.Container, OptionGroupControllerName), wizard.DatabaseSynchronization);
		}
	}
}

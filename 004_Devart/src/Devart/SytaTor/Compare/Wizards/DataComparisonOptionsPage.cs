using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The data comparison's options: the comparison's option group (a copy of the group OptionsId
	/// names when it has none), through the provider's data comparison option controller.
	/// </summary>
	public class DataComparisonOptionsPage : WizardPage
	{
		private readonly OptionsEditControl optionsEditControl = new OptionsEditControl { Name = "optionsEditControl", Dock = DockStyle.Fill, ShowDescriptions = true };

		public DataComparisonOptionsPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(optionsEditControl);
		}

		/// <summary>
		/// The name of the option group whose values a comparison without options starts with.
		/// </summary>
		protected virtual string OptionsId => null;

		protected override void LoadStateInternal(bool reload)
		{
			var wizard = (DataComparisonWizard)Wizard;
			DataComparison comparison = wizard.DataComparison;
			if (comparison.Options == null && OptionsId != null)
			{
				comparison.Options = ServiceManager.Options.StartEditGroup(OptionsId);
				ServiceManager.Options.FinishEditGroup(OptionsId, false);
			}
			optionsEditControl.LoadOptions(comparison.Options, OptionsEditControl.ResolveController(wizard.Container, "DataComparisonOptionGroupController"), comparison);
		}
	}
}

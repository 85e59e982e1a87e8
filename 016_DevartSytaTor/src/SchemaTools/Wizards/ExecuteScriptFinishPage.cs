/*
 * Shows the outcome of a script run. Each load copies ExecuteScriptWizard's ResultText into the
 * label and its Errors into the list, so the wizard must hold both before the page appears.
 */
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The run's result and the errors it met.
	/// </summary>
	internal class ExecuteScriptFinishPage : WizardPage
	{
		private readonly Label lbResult = new Label { Name = "lbResult", Dock = DockStyle.Top, AutoSize = true };
		private readonly ListBox lbErrors = new ListBox { Name = "lbErrors", Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };

		public ExecuteScriptFinishPage(IWizard wizard)
			: base(wizard)
		{
			// Docking is laid out from the end of the control collection, so the Fill list added
			// first is placed last and takes the space below the Top label.
			Controls.Add(lbErrors);
			Controls.Add(lbResult);
		}

		protected override void LoadStateInternal(bool reload)
		{
			var wizard = (ExecuteScriptWizard)Wizard;
			lbResult.Text = wizard.ResultText;
			// Cleared first so that loading the page again does not duplicate the errors.
			lbErrors.Items.Clear();
			foreach (string error in wizard.Errors)
			{
				lbErrors.Items.Add(error);
			}
		}
	}
}

/*
 * Shows how a schema export ended and offers three follow-up actions: open the produced script,
 * save the project, or save the export as a command line. Each button hands straight off to the
 * owning SchemaExportWizard. The result text and the open-script button are refreshed from the
 * wizard's Succeeded flag each time the page loads its state.
 */
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The export's result; the script to open, the project and the command line that repeat the
	/// export to save.
	/// </summary>
	internal class SchemaExportFinishPage : WizardPage
	{
		/// <summary>
		/// Width is capped at 540 and height left at 0, so the auto-sized text wraps and grows
		/// downward instead of widening the page.
		/// </summary>
		private readonly Label lbResult = new Label { Name = "lbResult", Dock = DockStyle.Top, AutoSize = true, MaximumSize = new System.Drawing.Size(540, 0) };
		private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
		private readonly Button btOpenScript = new Button { Name = "btOpenScript", Text = SchemaToolsSR.OpenScript, AutoSize = true };
		private readonly Button btSaveProject = new Button { Name = "btSaveProject", Text = SchemaToolsSR.SaveProject, AutoSize = true };
		private readonly Button btSaveCommandLine = new Button { Name = "btSaveCommandLine", Text = SchemaToolsSR.SaveCommandLine, AutoSize = true };

		public SchemaExportFinishPage(IWizard wizard)
			: base(wizard)
		{
			buttons.Controls.AddRange(new Control[] { btOpenScript, btSaveProject, btSaveCommandLine });
			Controls.Add(buttons);
			// Docked controls are laid out from the last one added, so the label, added after the
			// panel, sits above the buttons.
			Controls.Add(lbResult);
			btOpenScript.Click += (sender, e) => ExportWizard.OpenScript();
			btSaveProject.Click += (sender, e) => ExportWizard.SaveProject();
			btSaveCommandLine.Click += (sender, e) => ExportWizard.SaveAsCommandLine();
		}

		/// <summary>
		/// The page must belong to a SchemaExportWizard, as every button and the loaded text go
		/// through this cast.
		/// </summary>
		private SchemaExportWizard ExportWizard => (SchemaExportWizard)Wizard;

		protected override void LoadStateInternal(bool reload)
		{
			lbResult.Text = ExportWizard.Succeeded ? string.Format(SchemaToolsSR.ExportSucceeded, ExportWizard.Database, ExportWizard.OutputFileName) : SchemaToolsSR.ExportFailed;
			// Only opening the script needs a successful export; the project and command-line
			// buttons stay usable either way.
			btOpenScript.Enabled = ExportWizard.Succeeded;
		}
	}
}

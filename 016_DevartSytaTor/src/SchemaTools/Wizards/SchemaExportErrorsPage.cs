using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// What an error met reading the database ends in: the export stops, or the error is noted and
	/// the export goes on.
	/// </summary>
	internal class SchemaExportErrorsPage : WizardPage
	{
		private readonly RadioButton rbStop = new RadioButton { Name = "rbStop", Text = SchemaToolsSR.ErrorsStop, AutoSize = true, Dock = DockStyle.Top };
		private readonly RadioButton rbIgnore = new RadioButton { Name = "rbIgnore", Text = SchemaToolsSR.ErrorsIgnore, AutoSize = true, Dock = DockStyle.Top };

		public SchemaExportErrorsPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(rbIgnore);
			Controls.Add(rbStop);
		}

		private SchemaExportWizard ExportWizard => (SchemaExportWizard)Wizard;

		protected override void LoadStateInternal(bool reload)
		{
			rbIgnore.Checked = ExportWizard.ErrorHandling == ErrorHandlingMode.Ignore;
			rbStop.Checked = !rbIgnore.Checked;
		}

		public override void SaveState()
		{
			ExportWizard.ErrorHandling = rbIgnore.Checked ? ErrorHandlingMode.Ignore : ErrorHandlingMode.Break;
		}
	}
}

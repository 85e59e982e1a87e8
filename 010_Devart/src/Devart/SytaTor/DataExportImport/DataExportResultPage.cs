/*
 * Wizard page that shows one label: the progress line while the export runs, replaced by the
 * wizard's result text once that is set.
 */
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.DataExportImport
{
	/// <summary>
	/// The export while it runs (its source and file), then its result.
	/// </summary>
	public class DataExportResultPage : WizardPage
	{
		private readonly Label lbResult = new Label { Name = "lbResult", Dock = DockStyle.Fill };

		public DataExportResultPage(IWizard wizard)
			: base(wizard)
		{
			Dock = DockStyle.Fill;
			Controls.Add(lbResult);
		}

		public string ResultText => lbResult.Text;

		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);
			var wizard = (DataExportWizard)Wizard;
			// ResultText wins when it is non-null; otherwise the progress line names the query if
			// there is one, else the table.
			lbResult.Text = wizard.ResultText ?? string.Format(DataExportImportSR.DataExportProgress, string.IsNullOrEmpty(wizard.Query) ? wizard.TableName : wizard.Query);
		}
	}
}

/*
 * Shows a schema export while it runs. The label starts with the wizard's ExportingSchemaText, and
 * the marquee bar becomes a stepped bar once progress arrives. Reported lines collect in a list
 * that scrolls to the newest. The constructor subscribes to the wizard's ProgressLine and to its
 * SchemaExport's Progress, and Dispose unsubscribes, so the wizard stops calling a disposed page.
 */
using System;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The export as it runs: what it exports, its step, and the lines it reports.
	/// </summary>
	internal class ProgressPage : WizardPage
	{
		private readonly Label lbProgress = new Label { Name = "lbProgress", Dock = DockStyle.Top, AutoSize = true };
		private readonly ProgressBar progressBar = new ProgressBar { Name = "progressBar", Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee };
		private readonly ListBox lbLog = new ListBox { Name = "lbLog", Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };

		public ProgressPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(lbLog);
			Controls.Add(progressBar);
			Controls.Add(lbProgress);
			ExportWizard.ProgressLine += AddLine;
			ExportWizard.SchemaExport.Progress += OnProgress;
		}

		private SchemaExportWizard ExportWizard => (SchemaExportWizard)Wizard;

		protected override void LoadStateInternal(bool reload)
		{
			lbProgress.Text = ExportWizard.ExportingSchemaText;
		}

		/// <summary>
		/// The export's step, from its worker.
		/// </summary>
		private void OnProgress(object sender, SchemaExportProgressEventArgs e)
		{
			// Changes are marshalled to the UI thread through BeginInvoke, which needs the page's
			// handle to exist.
			BeginInvoke(new Action(() =>
			{
				lbProgress.Text = e.Text;
				progressBar.Style = ProgressBarStyle.Continuous;
				// Maximum is set before Value because a Value above Maximum throws
				// ArgumentOutOfRangeException. For example, Count 0 gives Maximum 1, and Position
				// 5 of Count 3 is shown as 3.
				progressBar.Maximum = Math.Max(e.Count, 1);
				progressBar.Value = Math.Min(e.Position, progressBar.Maximum);
			}));
		}

		private void AddLine(string line)
		{
			// Null and empty lines are dropped.
			if (!string.IsNullOrEmpty(line))
			{
				lbLog.Items.Add(line);
				// Scrolls so that the newest line is visible.
				lbLog.TopIndex = lbLog.Items.Count - 1;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ExportWizard.ProgressLine -= AddLine;
				ExportWizard.SchemaExport.Progress -= OnProgress;
			}
			base.Dispose(disposing);
		}
	}
}

/*
 * Wizard page that asks for the CSV file an export writes to. It offers a default in the Documents
 * folder named after the table, and a save dialog to pick another file.
 */
using System.IO;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.DataExportImport
{
	/// <summary>
	/// The CSV file the rows go to (the table's name in the documents folder at first).
	/// </summary>
	public class DataExportFilePage : WizardPage
	{
		private readonly TextBox edFile = new TextBox { Name = "edFile", Dock = DockStyle.Fill };
		private readonly Button btFile = new Button { Name = "btFile", Text = "...", Dock = DockStyle.Right, Width = 30 };

		public DataExportFilePage(IWizard wizard)
			: base(wizard)
		{
			Dock = DockStyle.Fill;
			var line = new Panel { Dock = DockStyle.Top, Height = 24 };
			// edFile is added before the right-docked button, so it fills only the space the
			// button leaves.
			line.Controls.Add(edFile);
			line.Controls.Add(btFile);
			Controls.Add(line);
			// Added last, so it is docked first: the caption sits above the file line.
			Controls.Add(new Label { Text = DataExportImportSR.DataExportFilePageFile, Dock = DockStyle.Top, AutoSize = true });
			edFile.TextChanged += (s, e) => UpdateButtons();
			btFile.Click += (s, e) => Browse();
		}

		private DataExportWizard ExportWizard => (DataExportWizard)Wizard;

		/// <summary>
		/// Whitespace-only text keeps the wizard from continuing.
		/// </summary>
		protected override bool CanContinue => edFile.Text.Trim().Length > 0;

		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);
			// Only a null FileName gets the default: table EMP gives EMP.csv in My Documents, and
			// no table gives query.csv.
			edFile.Text = ExportWizard.FileName ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments),
				(string.IsNullOrEmpty(ExportWizard.TableName) ? "query" : ExportWizard.TableName) + ".csv");
		}

		public override void SaveState()
		{
			base.SaveState();
			ExportWizard.FileName = edFile.Text.Trim();
		}

		private void Browse()
		{
			using (var dialog = new SaveFileDialog { Filter = DataExportImportSR.DataExportFileFilter, FileName = edFile.Text })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					edFile.Text = dialog.FileName;
				}
			}
		}
	}
}

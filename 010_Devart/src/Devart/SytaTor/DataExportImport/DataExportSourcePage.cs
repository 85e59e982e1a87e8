/*
 * Wizard page for the export source: a table name or a query text, loaded from and saved back to
 * the DataExportWizard.
 */
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.DataExportImport
{
	/// <summary>
	/// The table whose rows are exported, or a query.
	/// </summary>
	public class DataExportSourcePage : WizardPage
	{
		private readonly TextBox edTable = new TextBox { Name = "edTable", Dock = DockStyle.Top };
		private readonly TextBox edQuery = new TextBox { Name = "edQuery", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };

		public DataExportSourcePage(IWizard wizard)
			: base(wizard)
		{
			Dock = DockStyle.Fill;
			// Top-docked controls added later are docked first, so the order shown is the table
			// caption, the table box, the query caption, then the query box filling the rest.
			Controls.Add(edQuery);
			Controls.Add(new Label { Text = DataExportImportSR.DataExportSourcePageQuery, Dock = DockStyle.Top, AutoSize = true });
			Controls.Add(edTable);
			Controls.Add(new Label { Text = DataExportImportSR.DataExportSourcePageTable, Dock = DockStyle.Top, AutoSize = true });
			edTable.TextChanged += (s, e) => UpdateButtons();
			edQuery.TextChanged += (s, e) => UpdateButtons();
		}

		private DataExportWizard ExportWizard => (DataExportWizard)Wizard;

		/// <summary>
		/// Either non-blank field lets the wizard continue, and both may be filled.
		/// </summary>
		protected override bool CanContinue => edTable.Text.Trim().Length > 0 || edQuery.Text.Trim().Length > 0;

		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);
			edTable.Text = ExportWizard.TableName;
			edQuery.Text = ExportWizard.Query;
		}

		public override void SaveState()
		{
			base.SaveState();
			ExportWizard.TableName = edTable.Text.Trim();
			// Both values are trimmed, so a blank field is stored as an empty string, not null.
			ExportWizard.Query = edQuery.Text.Trim();
		}
	}
}

/*
 * Turns eight check edits into one Parameters flag set for the ImportWizard. The flag for each box
 * is fixed in its Tag at construction. SaveState walks the page's controls and ORs the Tag of
 * every checked box into Options. The page reads nothing back from the wizard, so only the
 * layout's defaults decide the starting state.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Devart.Shell;
using Devart.SytaTor.Oracle;

using WizardPage = Devart.Shell.Wizards.WizardPage;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// imp's Y/N options: what it imports (rows, indexes, constraints, grants), whether it reuses
	/// the data files (DESTROY), ignores creation errors of existing objects, commits after each
	/// array of rows, or only lists the dump's contents (SHOW).
	/// </summary>
	public class ImportOptionsPage : WizardPage
	{
		private System.ComponentModel.Container components = null;
		private CheckEdit chkRows;
		private CheckEdit chkIndexes;
		private CheckEdit chkConstraints;
		private CheckEdit chkGrants;
		private CheckEdit chkReuse;
		private CheckEdit chkIgnore;
		private CheckEdit chkCommit;
		private CheckEdit chkShow;

		public ImportOptionsPage(IWizard wizard) : base(wizard)
		{
			InitializeComponent();
			ApplyResources();

			// Each check box carries its Parameters flag; SaveState ORs those checked.
			chkRows.Tag = Parameters.Rows;
			chkIndexes.Tag = Parameters.Indexes;
			chkConstraints.Tag = Parameters.Constraints;
			chkGrants.Tag = Parameters.Grants;
			chkReuse.Tag = Parameters.Reuse;
			chkIgnore.Tag = Parameters.Ignore;
			chkCommit.Tag = Parameters.Commit;
			chkShow.Tag = Parameters.Show;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		public override void SaveState()
		{
			base.SaveState();

			// Starting from None means that with every box cleared Options becomes
			// Parameters.None; with rows and ignore checked, for example, it becomes Rows |
			// Ignore.
			Parameters options = Parameters.None;
			foreach (Control control in Controls)
			{
				// Every CheckEdit placed on this page must carry a Parameters Tag, because the
				// cast here applies to all of them; labels and other controls are passed over.
				if (control is CheckEdit check && check.Checked)
					options |= (Parameters)check.Tag;
			}
			((ImportWizard)Wizard).Options = options;
		}

		#region Component Designer generated code
		/// <summary>
		/// The four boxes of the left column (rows, indexes, constraints and grants) start checked;
		/// the right column starts clear.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkRows = new DevExpress.XtraEditors.CheckEdit();
			this.chkIndexes = new DevExpress.XtraEditors.CheckEdit();
			this.chkConstraints = new DevExpress.XtraEditors.CheckEdit();
			this.chkGrants = new DevExpress.XtraEditors.CheckEdit();
			this.chkReuse = new DevExpress.XtraEditors.CheckEdit();
			this.chkIgnore = new DevExpress.XtraEditors.CheckEdit();
			this.chkCommit = new DevExpress.XtraEditors.CheckEdit();
			this.chkShow = new DevExpress.XtraEditors.CheckEdit();
			this.SuspendLayout();
			// 
			// chkRows
			// 
			this.chkRows.Checked = true;
			this.chkRows.Location = new System.Drawing.Point(56, 32);
			this.chkRows.Name = "chkRows";
			this.chkRows.Size = new System.Drawing.Size(180, 18);
			this.chkRows.TabIndex = 0;
			// 
			// chkIndexes
			// 
			this.chkIndexes.Checked = true;
			this.chkIndexes.Location = new System.Drawing.Point(56, 64);
			this.chkIndexes.Name = "chkIndexes";
			this.chkIndexes.Size = new System.Drawing.Size(180, 18);
			this.chkIndexes.TabIndex = 1;
			// 
			// chkConstraints
			// 
			this.chkConstraints.Checked = true;
			this.chkConstraints.Location = new System.Drawing.Point(56, 96);
			this.chkConstraints.Name = "chkConstraints";
			this.chkConstraints.Size = new System.Drawing.Size(180, 18);
			this.chkConstraints.TabIndex = 2;
			// 
			// chkGrants
			// 
			this.chkGrants.Checked = true;
			this.chkGrants.Location = new System.Drawing.Point(56, 128);
			this.chkGrants.Name = "chkGrants";
			this.chkGrants.Size = new System.Drawing.Size(180, 18);
			this.chkGrants.TabIndex = 3;
			// 
			// chkReuse
			// 
			this.chkReuse.Location = new System.Drawing.Point(256, 32);
			this.chkReuse.Name = "chkReuse";
			this.chkReuse.Size = new System.Drawing.Size(200, 18);
			this.chkReuse.TabIndex = 4;
			// 
			// chkIgnore
			// 
			this.chkIgnore.Location = new System.Drawing.Point(256, 64);
			this.chkIgnore.Name = "chkIgnore";
			this.chkIgnore.Size = new System.Drawing.Size(200, 18);
			this.chkIgnore.TabIndex = 5;
			// 
			// chkCommit
			// 
			this.chkCommit.Location = new System.Drawing.Point(256, 96);
			this.chkCommit.Name = "chkCommit";
			this.chkCommit.Size = new System.Drawing.Size(200, 18);
			this.chkCommit.TabIndex = 6;
			// 
			// chkShow
			// 
			this.chkShow.Location = new System.Drawing.Point(256, 128);
			this.chkShow.Name = "chkShow";
			this.chkShow.Size = new System.Drawing.Size(200, 18);
			this.chkShow.TabIndex = 7;
			// 
			// ImportOptionsPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.chkRows, this.chkIndexes, this.chkConstraints, this.chkGrants,
				this.chkReuse, this.chkIgnore, this.chkCommit, this.chkShow});
			this.Location = new System.Drawing.Point(0, 72);
			this.Name = "ImportOptionsPage";
			this.Size = new System.Drawing.Size(500, 270);
			this.ResumeLayout(false);
		}

		private void ApplyResources()
		{
			chkRows.Text = OracleSchemaToolsRes.ImportOptionsPage_chkRows_Text;
			chkIndexes.Text = OracleSchemaToolsRes.ImportOptionsPage_chkIndexes_Text;
			chkConstraints.Text = OracleSchemaToolsRes.ImportOptionsPage_chkConstraints_Text;
			chkGrants.Text = OracleSchemaToolsRes.ImportOptionsPage_chkGrants_Text;
			chkReuse.Text = OracleSchemaToolsRes.ImportOptionsPage_chkReuse_Text;
			chkIgnore.Text = OracleSchemaToolsRes.ImportOptionsPage_chkIgnore_Text;
			chkCommit.Text = OracleSchemaToolsRes.ImportOptionsPage_chkCommit_Text;
			chkShow.Text = OracleSchemaToolsRes.ImportOptionsPage_chkShow_Text;
		}
		#endregion
	}
}

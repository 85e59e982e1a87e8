/*
 * Edits the transportable-tablespace settings of the ImportWizard: the data files, the
 * tablespaces, and whether owners are picked on a later page. Every edit is pushed to the wizard
 * at once through OnChanged and StoreState, and then the buttons are re-evaluated. This keeps the
 * wizard and CanContinue in step with the current text. SaveState repeats the store when the page
 * is left.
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
	/// A transportable-tablespace import: the data files of the tablespaces (DATAFILES, as the
	/// parameter file takes them: 'file', 'file'), the tablespaces (optional) and whether the owners
	/// of their tables are chosen next (TTS_OWNERS).
	/// </summary>
	public class ImportSpacePage : WizardPage
	{
		private System.ComponentModel.Container components = null;
		private LabelControl lbDatafiles;
		private TextEdit edDatafiles;
		private LabelControl lbTablespaces;
		private TextEdit edTablespaces;
		private CheckEdit chkUsersSelect;
		private ImportWizard wizard;

		public ImportSpacePage(IWizard wizard) : base(wizard)
		{
			InitializeComponent();
			ApplyResources();
			this.wizard = (ImportWizard)wizard;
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

		/// <summary>
		/// Only the data files are required; the tablespaces may be left blank.
		/// </summary>
		protected override bool CanContinue => edDatafiles.Text.Trim().Length > 0;

		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);
			// Null values held by the wizard show as empty text.
			edDatafiles.Text = wizard.Datafiles ?? string.Empty;
			edTablespaces.Text = wizard.TableSpaces ?? string.Empty;
			chkUsersSelect.Checked = wizard.UsersSelect;
		}

		public override void SaveState()
		{
			base.SaveState();
			StoreState();
		}

		/// <summary>
		/// The values go to the wizard as they are typed: it checks them before the page is left, and
		/// the next page depends on the owners' choice. Without it, no owners are written.
		/// </summary>
		private void StoreState()
		{
			wizard.Datafiles = edDatafiles.Text.Trim();
			wizard.TableSpaces = edTablespaces.Text.Trim();
			// The property is assigned only when it differs, so an unchanged choice doesn't set it
			// again.
			if (wizard.UsersSelect != chkUsersSelect.Checked)
				wizard.UsersSelect = chkUsersSelect.Checked;
			// Owners are cleared whenever owner selection is off, and a null list becomes empty,
			// so later code finds a string either way.
			if (!chkUsersSelect.Checked || wizard.Owners == null)
				wizard.Owners = string.Empty;
		}

		private void OnChanged(object sender, EventArgs e)
		{
			// Text set by LoadStateInternal raises these same events; nothing is stored or updated
			// while IsLoading is set.
			if (IsLoading)
				return;
			StoreState();
			UpdateButtons();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbDatafiles = new DevExpress.XtraEditors.LabelControl();
			this.edDatafiles = new DevExpress.XtraEditors.TextEdit();
			this.lbTablespaces = new DevExpress.XtraEditors.LabelControl();
			this.edTablespaces = new DevExpress.XtraEditors.TextEdit();
			this.chkUsersSelect = new DevExpress.XtraEditors.CheckEdit();
			this.SuspendLayout();
			// 
			// lbDatafiles
			// 
			this.lbDatafiles.Location = new System.Drawing.Point(40, 24);
			this.lbDatafiles.Name = "lbDatafiles";
			this.lbDatafiles.Size = new System.Drawing.Size(400, 16);
			this.lbDatafiles.TabIndex = 0;
			// 
			// edDatafiles
			// 
			this.edDatafiles.Location = new System.Drawing.Point(40, 44);
			this.edDatafiles.Name = "edDatafiles";
			this.edDatafiles.Size = new System.Drawing.Size(400, 20);
			this.edDatafiles.TabIndex = 1;
			this.edDatafiles.TextChanged += new System.EventHandler(this.OnChanged);
			// 
			// lbTablespaces
			// 
			this.lbTablespaces.Location = new System.Drawing.Point(40, 80);
			this.lbTablespaces.Name = "lbTablespaces";
			this.lbTablespaces.Size = new System.Drawing.Size(400, 16);
			this.lbTablespaces.TabIndex = 2;
			// 
			// edTablespaces
			// 
			this.edTablespaces.Location = new System.Drawing.Point(40, 100);
			this.edTablespaces.Name = "edTablespaces";
			this.edTablespaces.Size = new System.Drawing.Size(400, 20);
			this.edTablespaces.TabIndex = 3;
			this.edTablespaces.TextChanged += new System.EventHandler(this.OnChanged);
			// 
			// chkUsersSelect
			// 
			this.chkUsersSelect.Location = new System.Drawing.Point(40, 136);
			this.chkUsersSelect.Name = "chkUsersSelect";
			this.chkUsersSelect.Size = new System.Drawing.Size(400, 24);
			this.chkUsersSelect.TabIndex = 4;
			this.chkUsersSelect.CheckedChanged += new System.EventHandler(this.OnChanged);
			// 
			// ImportSpacePage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lbDatafiles, this.edDatafiles,
				this.lbTablespaces, this.edTablespaces,
				this.chkUsersSelect});
			this.Location = new System.Drawing.Point(0, 72);
			this.Name = "ImportSpacePage";
			this.Size = new System.Drawing.Size(500, 270);
			this.ResumeLayout(false);
		}

		private void ApplyResources()
		{
			lbDatafiles.Text = OracleSchemaToolsRes.ImportSpacePage_lbDatafiles_Text;
			lbTablespaces.Text = OracleSchemaToolsRes.ImportSpacePage_lbTablespaces_Text;
			chkUsersSelect.Text = OracleSchemaToolsRes.ImportSpacePage_chkUsersSelect_Text;
		}
		#endregion
	}
}

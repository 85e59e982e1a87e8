/*
 * Edits the file names for both the export and the import utility wizards, choosing by the
 * wizard's Name which wizard type every call casts to. Names are loaded from the wizard on each
 * state load and pushed back on every keystroke, then again in SaveState. The browse buttons fill
 * the editors through the same path, since setting the text raises TextChanged. The index file row
 * is hidden for export.
 */
using System;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Devart.Shell;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Oracle.Wizards.Utility;

using WizardPage = Devart.Shell.Wizards.WizardPage;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// The files of the exp and imp utilities: the dump, the parameter file the wizard writes, and
	/// for imp the index file (optional). A name without a folder is in the wizard's folder.
	/// </summary>
	public class UseFilePage : WizardPage
	{
		private System.ComponentModel.Container components = null;
		private LabelControl lbDump;
		private TextEdit edDump;
		private SimpleButton btDump;
		private LabelControl lbConfig;
		private TextEdit edConfig;
		private SimpleButton btConfig;
		private LabelControl lbIndex;
		private TextEdit edIndex;
		private SimpleButton btIndex;
		private bool expMode;

		public UseFilePage(IWizard wizard) : base(wizard)
		{
			InitializeComponent();
			ApplyResources();

			// The same page serves export and import; only imp writes an index file.
			expMode = wizard.Name == "UtilityExportWizard";
			lbIndex.Visible = edIndex.Visible = btIndex.Visible = !expMode;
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
		/// The dump and the parameter file are both required; the index file is optional and is not
		/// checked.
		/// </summary>
		protected override bool CanContinue => edDump.Text.Trim().Length > 0 && edConfig.Text.Trim().Length > 0;

		private string Folder => expMode ? ((ExportUtilityWizard)Wizard).FolderPath : ((ImportWizard)Wizard).DefaultFolder;

		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);

			string dump;
			string config;
			// Export yields no index name, so the hidden index editor is cleared to empty.
			string index = string.Empty;
			if (expMode)
				((ExportUtilityWizard)Wizard).GetFileNames(out dump, out config);
			else
				((ImportWizard)Wizard).GetPaths(out dump, out config, out index);
			edDump.Text = dump;
			edConfig.Text = config;
			edIndex.Text = index;
		}

		public override void SaveState()
		{
			base.SaveState();
			StoreFileNames();
		}

		/// <summary>
		/// The names go to the wizard as they are typed: it checks them before the page is left.
		/// </summary>
		private void StoreFileNames()
		{
			if (expMode)
				((ExportUtilityWizard)Wizard).SetFileNames(edDump.Text.Trim(), edConfig.Text.Trim());
			else
				((ImportWizard)Wizard).SetPaths(edDump.Text.Trim(), edConfig.Text.Trim(), edIndex.Text.Trim());
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			// Text set by LoadStateInternal raises this same event; nothing is stored or updated
			// while IsLoading is set.
			if (IsLoading)
				return;
			StoreFileNames();
			UpdateButtons();
		}

		private void OnBrowseClick(object sender, EventArgs e)
		{
			// The sender picks the editor: any button other than the dump or parameter button maps
			// to the index editor.
			TextEdit edit = sender == btDump ? edDump : sender == btConfig ? edConfig : edIndex;
			// imp reads its dump; every other file is written.
			FileDialog dialog = !expMode && sender == btDump ? (FileDialog)new OpenFileDialog() : new SaveFileDialog { OverwritePrompt = false };
			using (dialog)
			{
				dialog.Filter = sender == btDump ? OracleSchemaToolsRes.UseFilePage_DumpFilter : OracleSchemaToolsRes.UseFilePage_TextFilter;
				// A null or nonexistent Folder gives an empty start folder, and the current text
				// preselects the file.
				dialog.InitialDirectory = Directory.Exists(Folder) ? Folder : string.Empty;
				dialog.FileName = edit.Text.Trim();
				// Writing the chosen path raises TextChanged, which stores it in the wizard; an
				// existing file can be picked for writing without an overwrite prompt.
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
					edit.Text = dialog.FileName;
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbDump = new DevExpress.XtraEditors.LabelControl();
			this.edDump = new DevExpress.XtraEditors.TextEdit();
			this.btDump = new DevExpress.XtraEditors.SimpleButton();
			this.lbConfig = new DevExpress.XtraEditors.LabelControl();
			this.edConfig = new DevExpress.XtraEditors.TextEdit();
			this.btConfig = new DevExpress.XtraEditors.SimpleButton();
			this.lbIndex = new DevExpress.XtraEditors.LabelControl();
			this.edIndex = new DevExpress.XtraEditors.TextEdit();
			this.btIndex = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// lbDump
			// 
			this.lbDump.Location = new System.Drawing.Point(40, 24);
			this.lbDump.Name = "lbDump";
			this.lbDump.Size = new System.Drawing.Size(400, 16);
			this.lbDump.TabIndex = 0;
			// 
			// edDump
			// 
			this.edDump.Location = new System.Drawing.Point(40, 44);
			this.edDump.Name = "edDump";
			this.edDump.Size = new System.Drawing.Size(368, 20);
			this.edDump.TabIndex = 1;
			this.edDump.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// btDump
			// 
			this.btDump.Location = new System.Drawing.Point(416, 43);
			this.btDump.Name = "btDump";
			this.btDump.Size = new System.Drawing.Size(24, 22);
			this.btDump.TabIndex = 2;
			this.btDump.Text = "...";
			this.btDump.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// lbConfig
			// 
			this.lbConfig.Location = new System.Drawing.Point(40, 80);
			this.lbConfig.Name = "lbConfig";
			this.lbConfig.Size = new System.Drawing.Size(400, 16);
			this.lbConfig.TabIndex = 3;
			// 
			// edConfig
			// 
			this.edConfig.Location = new System.Drawing.Point(40, 100);
			this.edConfig.Name = "edConfig";
			this.edConfig.Size = new System.Drawing.Size(368, 20);
			this.edConfig.TabIndex = 4;
			this.edConfig.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// btConfig
			// 
			this.btConfig.Location = new System.Drawing.Point(416, 99);
			this.btConfig.Name = "btConfig";
			this.btConfig.Size = new System.Drawing.Size(24, 22);
			this.btConfig.TabIndex = 5;
			this.btConfig.Text = "...";
			this.btConfig.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// lbIndex
			// 
			this.lbIndex.Location = new System.Drawing.Point(40, 136);
			this.lbIndex.Name = "lbIndex";
			this.lbIndex.Size = new System.Drawing.Size(400, 16);
			this.lbIndex.TabIndex = 6;
			// 
			// edIndex
			// 
			this.edIndex.Location = new System.Drawing.Point(40, 156);
			this.edIndex.Name = "edIndex";
			this.edIndex.Size = new System.Drawing.Size(368, 20);
			this.edIndex.TabIndex = 7;
			this.edIndex.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// btIndex
			// 
			this.btIndex.Location = new System.Drawing.Point(416, 155);
			this.btIndex.Name = "btIndex";
			this.btIndex.Size = new System.Drawing.Size(24, 22);
			this.btIndex.TabIndex = 8;
			this.btIndex.Text = "...";
			this.btIndex.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// UseFilePage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lbDump, this.edDump, this.btDump,
				this.lbConfig, this.edConfig, this.btConfig,
				this.lbIndex, this.edIndex, this.btIndex});
			this.Location = new System.Drawing.Point(0, 72);
			this.Name = "UseFilePage";
			this.Size = new System.Drawing.Size(500, 270);
			this.ResumeLayout(false);
		}

		private void ApplyResources()
		{
			lbDump.Text = OracleSchemaToolsRes.UseFilePage_lbDump_Text;
			lbConfig.Text = OracleSchemaToolsRes.UseFilePage_lbConfig_Text;
			lbIndex.Text = OracleSchemaToolsRes.UseFilePage_lbIndex_Text;
		}
		#endregion
	}
}

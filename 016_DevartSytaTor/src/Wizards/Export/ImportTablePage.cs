/*
 * Sets up the table-mode import of the ImportWizard: either all tables of the source user or a
 * selection made on a later page, plus the source and target users. On the first load both user
 * lists are filled from AvailableUsers and preset from the wizard or its schema. After that, every
 * change goes straight to the wizard through OnChanged and StoreState and refreshes the buttons,
 * since later pages depend on TableMode.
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
	/// A table-mode import: all the tables of the dump's user (FROMUSER) or those selected next,
	/// into the user TOUSER.
	/// </summary>
	public class ImportTablePage : WizardPage
	{
		private System.ComponentModel.Container components = null;
		private CheckEdit rbAllTables;
		private CheckEdit rbTableSelect;
		private LabelControl lbFromUser;
		private ComboBoxEdit cbFromUser;
		private LabelControl lbToUser;
		private ComboBoxEdit cbToUser;
		private bool firstActivated;
		private ImportWizard wizard;

		public ImportTablePage(IWizard wizard) : base(wizard)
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
		/// Continuing needs a source user unless tables are to be picked individually.
		/// </summary>
		protected override bool CanContinue => cbFromUser.Text.Trim().Length > 0 || rbTableSelect.Checked;

		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);

			// Only the first load fills the lists and presets the fields; later loads keep what
			// the user has entered.
			if (firstActivated)
				return;
			firstActivated = true;

			foreach (string user in wizard.AvailableUsers)
			{
				cbFromUser.Items.Add(user);
				cbToUser.Items.Add(user);
			}
			// The dump's tables are taken from the wizard's schema into it unless the user says
			// otherwise.
			string schema = wizard.Schema != null ? wizard.Schema.Name : wizard.ConnectionSupport.Database;
			// An empty FromUser or ToUser falls back to the schema; for example, with both empty
			// and no wizard Schema, both boxes show ConnectionSupport.Database.
			cbFromUser.Text = wizard.FromUser.Length > 0 ? wizard.FromUser : schema;
			cbToUser.Text = wizard.ToUser.Length > 0 ? wizard.ToUser : schema;
			rbTableSelect.Checked = wizard.TableMode == TableModes.TableSelect;
			rbAllTables.Checked = !rbTableSelect.Checked;
		}

		public override void SaveState()
		{
			base.SaveState();
			StoreState();
		}

		/// <summary>
		/// The choice goes to the wizard as it is made: the pages after this one depend on it.
		/// </summary>
		private void StoreState()
		{
			wizard.TableMode = rbTableSelect.Checked ? TableModes.TableSelect : TableModes.AllTables;
			// Leaving table selection discards any table list chosen before.
			if (!rbTableSelect.Checked)
				wizard.TableList = string.Empty;
			// Text is trimmed; blank text stores an empty string, and any other text goes through
			// FormUserName.
			wizard.FromUser = cbFromUser.Text.Trim().Length > 0 ? ImportWizard.FormUserName(cbFromUser.Text.Trim()) : string.Empty;
			wizard.ToUser = cbToUser.Text.Trim().Length > 0 ? ImportWizard.FormUserName(cbToUser.Text.Trim()) : string.Empty;
		}

		private void OnChanged(object sender, EventArgs e)
		{
			if (IsLoading)
				return;
			StoreState();
			UpdateButtons();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.rbAllTables = new DevExpress.XtraEditors.CheckEdit();
			this.rbTableSelect = new DevExpress.XtraEditors.CheckEdit();
			this.lbFromUser = new DevExpress.XtraEditors.LabelControl();
			this.cbFromUser = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lbToUser = new DevExpress.XtraEditors.LabelControl();
			this.cbToUser = new DevExpress.XtraEditors.ComboBoxEdit();
			this.SuspendLayout();
			// 
			// rbAllTables
			// 
			this.rbAllTables.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			this.rbAllTables.Properties.RadioGroupIndex = 0;
			this.rbAllTables.Location = new System.Drawing.Point(40, 24);
			this.rbAllTables.Name = "rbAllTables";
			this.rbAllTables.Size = new System.Drawing.Size(400, 24);
			this.rbAllTables.TabIndex = 0;
			this.rbAllTables.CheckedChanged += new System.EventHandler(this.OnChanged);
			// 
			// rbTableSelect
			// 
			this.rbTableSelect.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			this.rbTableSelect.Properties.RadioGroupIndex = 0;
			this.rbTableSelect.Location = new System.Drawing.Point(40, 52);
			this.rbTableSelect.Name = "rbTableSelect";
			this.rbTableSelect.Size = new System.Drawing.Size(400, 24);
			this.rbTableSelect.TabIndex = 1;
			this.rbTableSelect.CheckedChanged += new System.EventHandler(this.OnChanged);
			// 
			// lbFromUser
			// 
			this.lbFromUser.Location = new System.Drawing.Point(40, 96);
			this.lbFromUser.Name = "lbFromUser";
			this.lbFromUser.Size = new System.Drawing.Size(120, 16);
			this.lbFromUser.TabIndex = 2;
			// 
			// cbFromUser
			// 
			this.cbFromUser.Location = new System.Drawing.Point(168, 94);
			this.cbFromUser.Name = "cbFromUser";
			this.cbFromUser.Size = new System.Drawing.Size(272, 20);
			this.cbFromUser.TabIndex = 3;
			this.cbFromUser.TextChanged += new System.EventHandler(this.OnChanged);
			// 
			// lbToUser
			// 
			this.lbToUser.Location = new System.Drawing.Point(40, 128);
			this.lbToUser.Name = "lbToUser";
			this.lbToUser.Size = new System.Drawing.Size(120, 16);
			this.lbToUser.TabIndex = 4;
			// 
			// cbToUser
			// 
			this.cbToUser.Location = new System.Drawing.Point(168, 126);
			this.cbToUser.Name = "cbToUser";
			this.cbToUser.Size = new System.Drawing.Size(272, 20);
			this.cbToUser.TabIndex = 5;
			this.cbToUser.TextChanged += new System.EventHandler(this.OnChanged);
			// 
			// ImportTablePage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.rbAllTables, this.rbTableSelect,
				this.lbFromUser, this.cbFromUser,
				this.lbToUser, this.cbToUser});
			this.Location = new System.Drawing.Point(0, 72);
			this.Name = "ImportTablePage";
			this.Size = new System.Drawing.Size(500, 270);
			this.ResumeLayout(false);
		}

		private void ApplyResources()
		{
			rbAllTables.Text = OracleSchemaToolsRes.ImportTablePage_rbAllTables_Text;
			rbTableSelect.Text = OracleSchemaToolsRes.ImportTablePage_rbTableSelect_Text;
			lbFromUser.Text = OracleSchemaToolsRes.ImportTablePage_lbFromUser_Text;
			lbToUser.Text = OracleSchemaToolsRes.ImportTablePage_lbToUser_Text;
		}
		#endregion
	}
}

/*
 * Collects the two choices of a full import and passes them to the ImportWizard. The first is the
 * user the dump's objects go to, picked from the wizard's AvailableUsers or typed. The second is
 * the increment type, chosen from three mutually exclusive check edits. Nothing reaches the wizard
 * until SaveState, which trims and normalises the user name and reads the increment from the
 * checked edit's Tag.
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
	/// A full import: the user the dump's objects go to (TOUSER; none keeps their owners) and, for
	/// the dump of an incremental export, what it restores (INCTYPE).
	/// </summary>
	public class ImportFullPage : WizardPage
	{
		private System.ComponentModel.Container components = null;
		private LabelControl lbNewSchema;
		private ComboBoxEdit cbNewSchema;
		private LabelControl lbIncrement;
		private CheckEdit rbNone;
		private CheckEdit rbSystem;
		private CheckEdit rbRestore;
		private bool firstActivated;
		private ImportWizard wizard;

		public ImportFullPage(IWizard wizard) : base(wizard)
		{
			InitializeComponent();
			ApplyResources();
			this.wizard = (ImportWizard)wizard;
			// Each choice carries its IncrementType in Tag, which SaveState casts back; the three
			// share RadioGroupIndex 0, so one is checked at a time, and None starts checked.
			rbNone.Tag = IncrementType.None;
			rbSystem.Tag = IncrementType.System;
			rbRestore.Tag = IncrementType.Restore;
			rbNone.Checked = true;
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

		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);

			// The user list is filled on the first load only; a later load would add every user to
			// it again.
			if (firstActivated)
				return;
			firstActivated = true;

			foreach (string user in wizard.AvailableUsers)
				cbNewSchema.Items.Add(user);
		}

		public override void SaveState()
		{
			base.SaveState();

			string newSchema = cbNewSchema.Text.Trim();
			// Blank or whitespace-only text stores an empty string instead of going through
			// FormUserName.
			wizard.NewSchema = newSchema.Length > 0 ? ImportWizard.FormUserName(newSchema) : string.Empty;
			foreach (CheckEdit rb in new[] { rbNone, rbSystem, rbRestore })
			{
				if (rb.Checked)
					wizard.Increment = (IncrementType)rb.Tag;
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbNewSchema = new DevExpress.XtraEditors.LabelControl();
			this.cbNewSchema = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lbIncrement = new DevExpress.XtraEditors.LabelControl();
			this.rbNone = new DevExpress.XtraEditors.CheckEdit();
			this.rbSystem = new DevExpress.XtraEditors.CheckEdit();
			this.rbRestore = new DevExpress.XtraEditors.CheckEdit();
			this.SuspendLayout();
			// 
			// lbNewSchema
			// 
			this.lbNewSchema.Location = new System.Drawing.Point(40, 24);
			this.lbNewSchema.Name = "lbNewSchema";
			this.lbNewSchema.Size = new System.Drawing.Size(400, 16);
			this.lbNewSchema.TabIndex = 0;
			// 
			// cbNewSchema
			// 
			this.cbNewSchema.Location = new System.Drawing.Point(40, 44);
			this.cbNewSchema.Name = "cbNewSchema";
			this.cbNewSchema.Size = new System.Drawing.Size(400, 20);
			this.cbNewSchema.TabIndex = 1;
			// 
			// lbIncrement
			// 
			this.lbIncrement.Location = new System.Drawing.Point(40, 88);
			this.lbIncrement.Name = "lbIncrement";
			this.lbIncrement.Size = new System.Drawing.Size(400, 16);
			this.lbIncrement.TabIndex = 2;
			// 
			// rbNone
			// 
			this.rbNone.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			this.rbNone.Properties.RadioGroupIndex = 0;
			this.rbNone.Location = new System.Drawing.Point(56, 108);
			this.rbNone.Name = "rbNone";
			this.rbNone.Size = new System.Drawing.Size(384, 24);
			this.rbNone.TabIndex = 3;
			// 
			// rbSystem
			// 
			this.rbSystem.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			this.rbSystem.Properties.RadioGroupIndex = 0;
			this.rbSystem.Location = new System.Drawing.Point(56, 136);
			this.rbSystem.Name = "rbSystem";
			this.rbSystem.Size = new System.Drawing.Size(384, 24);
			this.rbSystem.TabIndex = 4;
			// 
			// rbRestore
			// 
			this.rbRestore.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			this.rbRestore.Properties.RadioGroupIndex = 0;
			this.rbRestore.Location = new System.Drawing.Point(56, 164);
			this.rbRestore.Name = "rbRestore";
			this.rbRestore.Size = new System.Drawing.Size(384, 24);
			this.rbRestore.TabIndex = 5;
			// 
			// ImportFullPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lbNewSchema, this.cbNewSchema,
				this.lbIncrement, this.rbNone, this.rbSystem, this.rbRestore});
			this.Location = new System.Drawing.Point(0, 72);
			this.Name = "ImportFullPage";
			this.Size = new System.Drawing.Size(500, 270);
			this.ResumeLayout(false);
		}

		private void ApplyResources()
		{
			lbNewSchema.Text = OracleSchemaToolsRes.ImportFullPage_lbNewSchema_Text;
			lbIncrement.Text = OracleSchemaToolsRes.ImportFullPage_lbIncrement_Text;
			rbNone.Text = OracleSchemaToolsRes.ImportFullPage_rbNone_Text;
			rbSystem.Text = OracleSchemaToolsRes.ImportFullPage_rbSystem_Text;
			rbRestore.Text = OracleSchemaToolsRes.ImportFullPage_rbRestore_Text;
		}
		#endregion
	}
}

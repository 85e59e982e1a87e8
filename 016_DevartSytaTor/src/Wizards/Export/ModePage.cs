/*
 * Chooses the mode (Table, User, Full or Tablespace) for an export or import wizard, using four
 * check edits in one radio group. Each check edit's Tag holds its Modes value; OnCheckedChanged
 * copies the checked one into mode and shows its description for export or import. expMode decides
 * which wizard type is cast and which texts are used. On each activation, LoadStateInternal
 * enables Tablespace, and for export also Full, from the connection mode, and falls back to Table
 * if the checked option was disabled. SaveState writes mode to the wizard.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.XtraEditors;
using Devart.Data.Oracle;

using WizardPage = Devart.Shell.Wizards.WizardPage;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// Mode page.
	/// </summary>
	public class ModePage : WizardPage {

		private System.ComponentModel.Container components = null;
        private Panel panel1;
        private CheckEdit rbSpace;
        private CheckEdit rbFull;
        private CheckEdit rbUser;
        private CheckEdit rbTable;
        private LabelControl lbMode;
        private Label Divider;
        bool firstActivated = false;
        private bool expMode = true;
        private Modes mode = Modes.Table;

		/// <summary>
		/// Constructs a new instance of ModePage
		/// </summary>
		/// <param name="wizard">The wizard this page belongs to.</param>
		public ModePage(Devart.Shell.IWizard wizard) : base(wizard)
		{
            InitializeComponent();
            ApplyResources();

            // Any wizard name other than "UtilityExportWizard" is treated as import, and the code
            // later casts the wizard to ImportWizard.
            expMode = wizard.Name == "UtilityExportWizard";

            // The Tags must be set before any Checked change below, because OnCheckedChanged
            // unboxes Tag and a null Tag would throw.
            rbTable.Tag = Modes.Table;
            rbUser.Tag = Modes.User;
            rbFull.Tag = Modes.Full;
            rbSpace.Tag = Modes.Tablespace;

            // InitializeComponent leaves User checked; checking Table unchecks it through the
            // radio group, and the handler sets mode to Table and fills the description.
            rbTable.Checked = true;
            if (expMode)
                rbFull.Text = String.Format("{0} {1}", rbFull.Text, OracleSR.SysDbaOnly);
		}

		/// <summary>
		/// Cleans up anything the page is using.
		/// </summary>
		/// <param name="disposing">A value indicating whether the object is disposing.</param>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Loads the settings that are stored in this page of the wizard and updates the state of the page.
		/// </summary>
		/// <param name="reload">A value indicating whether to the wizard is reloading the state.</param>
		protected override void LoadStateInternal(bool reload) {
			base.LoadStateInternal(reload);

            if (!expMode) {
				// For import, Tablespace needs both an empty index file and a connection mode
				// other than Normal.
				this.rbSpace.Enabled = (((ImportWizard)Wizard).IndexFile == String.Empty) && (((ImportWizard)Wizard).ConnectionMode != OracleConnectMode.Normal.ToString());
			}
			else {
				// For export, Full and Tablespace are allowed only when the connection mode is
				// not Normal; this is rechecked on every activation.
				this.rbSpace.Enabled = this.rbFull.Enabled = ((ExportWizard)Wizard).ConnMode != OracleConnectMode.Normal.ToString();
			}

			// If the checked option has just been disabled, Table is checked instead so that mode
			// never names a disabled choice.
			if ((!this.rbSpace.Enabled && this.rbSpace.Checked) || (!this.rbFull.Enabled && this.rbFull.Checked))
				this.rbTable.Checked = true;

			// Everything after this runs only on the first activation.
			if (firstActivated)
				return;
			firstActivated = true;
			
            if (expMode) {
				// For export with a Normal connection, Full and Tablespace are disabled.
				if (((ExportWizard)Wizard).ConnMode == OracleConnectMode.Normal.ToString()) {
					this.rbSpace.Enabled = this.rbFull.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Saves the state of this page to the underlying wizard. Should be called before moving to the
		/// next page in the wizard.
		/// </summary>
		public override void SaveState() {
			base.SaveState();
			
            // The wizard is cast to the same type expMode selected, so export and import each
            // receive the mode through their own property.
            if (expMode)
            {
                ((ExportWizard)Wizard).Mode = mode;
            }
            else
            {
                ((ImportWizard)Wizard).Mode = mode;
            }
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.lbMode = new DevExpress.XtraEditors.LabelControl();
            this.Divider = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbSpace = new DevExpress.XtraEditors.CheckEdit();
            this.rbFull = new DevExpress.XtraEditors.CheckEdit();
            this.rbUser = new DevExpress.XtraEditors.CheckEdit();
            this.rbTable = new DevExpress.XtraEditors.CheckEdit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbMode
            // 
            this.lbMode.AutoSize = false;
            this.lbMode.Location = new System.Drawing.Point(40, 200);
            this.lbMode.Name = "lbMode";
            this.lbMode.Size = new System.Drawing.Size(424, 100);
            this.lbMode.TabIndex = 12;
            // 
            // Divider
            // 
            this.Divider.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Divider.BackColor = System.Drawing.SystemColors.Control;
            this.Divider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Divider.Location = new System.Drawing.Point(40, 176);
            this.Divider.Name = "lbBottomPan";
            this.Divider.Size = new System.Drawing.Size(424, 2);
            this.Divider.TabIndex = 13;
            this.Divider.Text = "";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbSpace);
            this.panel1.Controls.Add(this.rbFull);
            this.panel1.Controls.Add(this.rbUser);
            this.panel1.Controls.Add(this.rbTable);
            this.panel1.Location = new System.Drawing.Point(40, 24);
            this.panel1.Name = "pnMode";
            this.panel1.Size = new System.Drawing.Size(400, 144);
            this.panel1.TabIndex = 0;
            // 
            // rbSpace
            // 
            this.rbSpace.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.rbSpace.Properties.RadioGroupIndex = 0;
            this.rbSpace.Location = new System.Drawing.Point(16, 108);
            this.rbSpace.Name = "rbSpace";
            this.rbSpace.Size = new System.Drawing.Size(400, 24);
            this.rbSpace.TabIndex = 15;
            this.rbSpace.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // rbFull
            // 
            this.rbFull.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.rbFull.Properties.RadioGroupIndex = 0;
            this.rbFull.Location = new System.Drawing.Point(16, 76);
            this.rbFull.Name = "rbFull";
            this.rbFull.Size = new System.Drawing.Size(400, 24);
            this.rbFull.TabIndex = 14;
            this.rbFull.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // rbUser
            // 
            this.rbUser.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.rbUser.Properties.RadioGroupIndex = 0;
            this.rbUser.Checked = true;
            this.rbUser.Location = new System.Drawing.Point(16, 44);
            this.rbUser.Name = "rbUser";
            this.rbUser.Size = new System.Drawing.Size(162, 24);
            this.rbUser.TabIndex = 13;
            this.rbUser.TabStop = true;
            this.rbUser.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // rbTable
            // 
            this.rbTable.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.rbTable.Properties.RadioGroupIndex = 0;
            this.rbTable.Location = new System.Drawing.Point(16, 12);
            this.rbTable.Name = "rbTable";
            this.rbTable.Size = new System.Drawing.Size(162, 24);
            this.rbTable.TabIndex = 12;
            this.rbTable.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // ModePage
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.panel1,
                                                                          this.Divider,
                                                                          this.lbMode});
            this.Location = new System.Drawing.Point(0, 72);
            this.Name = "ModePage";
            this.Size = new System.Drawing.Size(500, 270);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

            this.rbSpace.Text = "Table&space (SYSDBA only)";
            this.rbFull.Text = "&Full";
            this.rbUser.Text = "&User";
            this.rbTable.Text = "&Table";
        }



        private void ApplyResources() {
            rbSpace.Text = OracleSchemaToolsRes.ModePage_rbSpace_Text;
            rbFull.Text = OracleSchemaToolsRes.ModePage_rbFull_Text;
            rbUser.Text = OracleSchemaToolsRes.ModePage_rbUser_Text;
            rbTable.Text = OracleSchemaToolsRes.ModePage_rbTable_Text;
        }
        #endregion

		private void OnCheckedChanged(object sender, System.EventArgs e) {
            CheckEdit rb = (CheckEdit)sender;
            // Each switch raises this event for the option being unchecked as well; those calls
            // are ignored, so only the newly checked option sets mode.
            if (!rb.Checked)
                return;

            this.mode = (Modes)rb.Tag;

			// Every Modes value set in the Tags has a case, so the description always matches the
			// current mode and wizard kind.
			switch (this.mode) { 
				case Modes.Table:
					this.lbMode.Text = this.expMode ? OracleSR.ExpModeTable : OracleSR.ImpModeTable;
					break;
				case Modes.User:
                    this.lbMode.Text = this.expMode ? OracleSR.ExpModeUser : OracleSR.ImpModeUser;
					break;
				case Modes.Full:
                    this.lbMode.Text = this.expMode ? OracleSR.ExpModeFull : OracleSR.ImpModeFull;
					break;
				case Modes.Tablespace:
                    this.lbMode.Text = this.expMode ? OracleSR.ExpModeSpace : OracleSR.ImpModeSpace;
					break;
			}
		}
	}
	
}

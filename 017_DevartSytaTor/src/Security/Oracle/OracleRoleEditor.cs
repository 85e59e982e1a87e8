/*
 * Extends the shared user-editor page for Oracle roles by adding an authentication choice between
 * the name row and the two password rows of its table. On load it rebuilds the choice list, strips
 * quotes from the role name and shows it, selects the role's authentication and enables the
 * password fields only for the internal kind. Changing the selection writes the new kind to the
 * role and re-applies the same enabling rule.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.Shell;
using Devart.Windows.Forms.XtraEditors;


namespace Devart.SytaTor.Security.Oracle {
    internal class OracleRoleEditor : DbUserEditorPage {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

        private DevExpress.XtraEditors.ComboBoxEdit cbAuthentication;

        private DevExpress.XtraEditors.LabelControl lbAuthentication;

        private System.ComponentModel.IContainer components;

        public OracleRoleEditor() {
            InitializeComponent();
            LocalizeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void LoadToControlsInternal(Devart.SytaTor.DbObjects.DbObject dbObject) {
            base.LoadToControlsInternal(dbObject);
            // Pages for other object types skip all role-specific setup, keeping only what the
            // base load did.
            if (!(base.LocalObject is OracleRole)) {
                return;
            }

            OracleRole oracleRole = (OracleRole)base.LocalObject;
            bool globalSupported = ((IPropertyProvider)oracleRole.ServerInformation).IsPropertySupported("SupportsUserAuthentication");
            // Items are cleared first because this runs on every load; the Global entry is
            // appended last and only when the server supports it.
            cbAuthentication.Properties.Items.Clear();
            cbAuthentication.Properties.Items.Add(OracleSR.Authentication_NotIdentified);
            cbAuthentication.Properties.Items.Add(OracleSR.Authentication_Database);
            cbAuthentication.Properties.Items.Add(OracleSR.Authentication_External);
            if (globalSupported) {
                cbAuthentication.Properties.Items.Add(OracleSR.Authentication_Global);
            }

            // Quotes are stripped from the object's own Name, not only from the displayed text, so
            // the change stays on the object.
            if (base.NameConverter.IsQuoted(dbObject.Name)) {
                dbObject.Name = base.NameConverter.ClearQuotes(dbObject.Name);
            }

            edPrivilegeGroupName.Text = base.NameConverter.Validate(dbObject.Name,
                ValidateOptions.NoStartWithQuote | ValidateOptions.NoEndWithQuote | ValidateOptions.NoDblQuotes, null);
            edPrivilegeGroupName.Enabled = base.LocalObject.IsNotCreated;
            // The selected index and the enum value are treated as the same number, so the item
            // order above must match the Authentications enum order.
            cbAuthentication.SelectedIndex = (int)oracleRole.Authentication;
            bool passwordEnabled = oracleRole.Authentication == Authentications.@internal;
            lbConfirmPassword.Enabled = passwordEnabled;
            edConfirmPassword.Enabled = passwordEnabled;
            lbPassword.Enabled = passwordEnabled;
            edPassword.Enabled = passwordEnabled;
        }

        private void InitializeComponent() {
            cbAuthentication = new DevExpress.XtraEditors.ComboBoxEdit();
            lbAuthentication = new DevExpress.XtraEditors.LabelControl();
            tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(cbAuthentication.Properties)).BeginInit();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // lbName
            // 
            lbName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            lbName.Name = "lbName";
            // 
            // edPrivilegeGroupName
            // 
            edPrivilegeGroupName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            edPrivilegeGroupName.Name = "edPrivilegeGroupName";
            edPrivilegeGroupName.Size = new System.Drawing.Size(300, 20);
            // 
            // lbPassword
            // 
            lbPassword.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            lbPassword.Name = "lbPassword";
            lbPassword.TabIndex = 4;
            // 
            // edPassword
            // 
            edPassword.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            edPassword.Name = "edPassword";
            edPassword.Size = new System.Drawing.Size(300, 20);
            edPassword.TabIndex = 5;
            // 
            // lbConfirmPassword
            // 
            lbConfirmPassword.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            lbConfirmPassword.Name = "lbConfirmPassword";
            lbConfirmPassword.TabIndex = 6;
            // 
            // edConfirmPassword
            // 
            edConfirmPassword.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            edConfirmPassword.Name = "edConfirmPassword";
            edConfirmPassword.Size = new System.Drawing.Size(300, 20);
            edConfirmPassword.TabIndex = 7;
            // 
            // lbTablespaceDefault
            // 
            lbAuthentication.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lbAuthentication.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            lbAuthentication.Name = "lbTablespaceDefault";
            lbAuthentication.Size = new System.Drawing.Size(79, 16);
            lbAuthentication.TabIndex = 2;
            lbAuthentication.Text = "Authentication:";
            // 
            // cbAuthentication
            // 
            cbAuthentication.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbAuthentication.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbAuthentication.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            cbAuthentication.Name = "cbAuthentication";
            cbAuthentication.Size = new System.Drawing.Size(300, 20);
            cbAuthentication.TabIndex = 3;
            cbAuthentication.SelectedIndexChanged += new System.EventHandler(cbAuthentication_SelectedIndexChanged);
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 3;
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(lbName, 0, 0);
            tableLayoutPanel.Controls.Add(edPrivilegeGroupName, 1, 0);
            tableLayoutPanel.Controls.Add(lbAuthentication, 0, 1);
            tableLayoutPanel.Controls.Add(cbAuthentication, 1, 1);
            tableLayoutPanel.Controls.Add(lbPassword, 0, 2);
            tableLayoutPanel.Controls.Add(edPassword, 1, 2);
            tableLayoutPanel.Controls.Add(lbConfirmPassword, 0, 3);
            tableLayoutPanel.Controls.Add(edConfirmPassword, 1, 3);
            tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.Padding = new System.Windows.Forms.Padding(8, 8, 8, 8);
            tableLayoutPanel.RowCount = 5;
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 100F));
            tableLayoutPanel.Size = new System.Drawing.Size(100, 320);
            tableLayoutPanel.TabIndex = 0;
            // 
            // OracleRoleEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel);
            Name = "OracleRoleEditor";
            ((System.ComponentModel.ISupportInitialize)(cbAuthentication.Properties)).EndInit();
            tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);

        }

        private void LocalizeComponent() {
            lbAuthentication.Text = Devart.SytaTor.Oracle.OracleObjectEditorsRes.OracleRoleEditorPage_lbTablespaceDefault_Text;
        }

        private void cbAuthentication_SelectedIndexChanged(object sender, EventArgs e) {
            // Conversion happens before the Loading check so the password fields follow the
            // selection even during load, when nothing is written to the role.
            Authentications value = (Authentications)Enum.ToObject(typeof(Authentications), cbAuthentication.SelectedIndex);
            if (!base.Loading) {
                ((OracleRole)base.LocalObject).Authentication = value;
                base.WasChanged = true;
            }

            bool passwordEnabled = value == Authentications.@internal;
            lbConfirmPassword.Enabled = passwordEnabled;
            edConfirmPassword.Enabled = passwordEnabled;
            lbPassword.Enabled = passwordEnabled;
            edPassword.Enabled = passwordEnabled;
        }
    }
}

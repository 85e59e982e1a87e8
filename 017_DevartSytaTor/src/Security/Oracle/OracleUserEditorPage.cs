/*
 * Edits an Oracle user on a property page. LoadToControlsInternal copies the user's name,
 * authentication, tablespaces, profile, collation and account flags into the controls and decides
 * which controls are enabled. Each control's change handler then writes its value back to
 * base.LocalObject and sets WasChanged, but only when base.Loading is false. Profiles and
 * collations are fetched only when their drop-downs open. Password edits just set a flag, which
 * AfterApplyChanges reads to clear PasswordExpired.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Security;
using Devart.SytaTor.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.Security.Oracle
{
  internal class OracleUserEditorPage : DbUserEditorPage
  {
    // Methods
    public OracleUserEditorPage()
    {
      // Layout must be built first, because InitializeLocalization overwrites captions on labels
      // that InitializeComponent creates.
      this.InitializeComponent();
      this.InitializeLocalization();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    public override void AfterApplyChanges()
    {
      base.AfterApplyChanges();
      // passwordChanged is reset on every load and set by typing in either password box, so a
      // password entered before applying clears the expired flag on the local copy.
      if (this.passwordChanged)
      {
        ((OracleUser) base.LocalObject).PasswordExpired = false;
      }
    }

    protected override void LoadToControlsInternal(DbObject dbObject)
    {
      // Any object that is not an OracleUser is ignored, and the controls keep their previous
      // state.
      OracleUser user = dbObject as OracleUser;
      if (user != null)
      {
        base.LoadToControlsInternal(dbObject);
        this.passwordChanged = false;
        // The public user is shown read-only: most controls are disabled and no authentication
        // item is selected.
        bool editable = !user.IsPublic;
        bool authenticationSupported = ((IPropertyProvider) user.ServerInformation).IsPropertySupported("SupportsUserAuthentication");
        // The name is stored without quotes, then shown through Validate, which re-quotes
        // non-regular names for display.
        if (base.NameConverter.IsQuoted(dbObject.Name))
        {
          dbObject.Name = base.NameConverter.ClearQuotes(dbObject.Name);
        }
        this.edPrivilegeGroupName.Text = base.NameConverter.Validate(dbObject.Name, ValidateOptions.AsTypedOption | ValidateOptions.QuoteNonRegularNamesOption | ValidateOptions.SkipEmptyNameCheckOption, null);
        // Renaming is only possible for an editable user that has not been created yet.
        this.edPrivilegeGroupName.Enabled = editable && base.LocalObject.IsNotCreated;
        this.cbAuthentication.Properties.Items.Clear();
        this.cbAuthentication.Properties.Items.Add(OracleSR.Authentication_Database);
        this.cbAuthentication.Properties.Items.Add(OracleSR.Authentication_External);
        // The item order must match the enum, because the selection is the enum value minus one.
        // For example, a value of 2 selects the second item, External. Global is offered only when
        // the server supports user authentication.
        if (authenticationSupported)
        {
          this.cbAuthentication.Properties.Items.Add(OracleSR.Authentication_Global);
        }
        this.cbAuthentication.SelectedIndex = editable ? (((int) user.Authentication) - 1) : -1;
        // If reading tablespaces from the SecurityObject property fails, the error goes to
        // HandleException, and loading continues with empty tablespace lists.
        try
        {
          ICollection<string> tablespaces = ((OracleSecurity) base.Hierarchy.GetProperty("SecurityObject")).Tablespaces;
          this.cbTablespacesDefault.Properties.Items.Clear();
          this.cbTablespacesTemporary.Properties.Items.Clear();
          if (tablespaces != null)
          {
            foreach (string str in tablespaces)
            {
              this.cbTablespacesDefault.Properties.Items.Add(str);
              this.cbTablespacesTemporary.Properties.Items.Add(str);
            }
          }
        }
        catch (Exception exception)
        {
          ServiceManager.HandleException(this, exception);
        }
        // IndexOf gives -1 for a tablespace that is not listed, which leaves the combo with no
        // selection.
        this.cbTablespacesDefault.SelectedIndex = this.cbTablespacesDefault.Properties.Items.IndexOf(user.DefaultTablespace);
        this.cbTablespacesTemporary.SelectedIndex = this.cbTablespacesDefault.Properties.Items.IndexOf(user.TemporaryTablespace);
        // Until its drop-down opens, the profile combo holds only the current profile. Clearing
        // profilesLoaded makes the next popup reload the full list.
        this.profilesLoaded = false;
        this.cbProfile.Properties.Items.Clear();
        this.cbProfile.Properties.Items.Add(user.Profile);
        this.cbProfile.SelectedIndex = 0;
        // The collation combo likewise starts with only the current value; the full list is added
        // by cbDefaultCollation_QueryPopUp.
        this.cbDefaultCollation.Properties.Items.Clear();
        this.cbDefaultCollation.Properties.Items.Add(user.Collation);
        this.cbDefaultCollation.SelectedIndex = 0;
        this.cbDefaultCollation.Enabled = ((IPropertyProvider) user.ServerInformation).IsPropertySupported("SupportsUserCollationChange");
        this.edExternal.Text = user.ExternalName;
        this.chkExpired.Checked = user.PasswordExpired;
        this.chkExpired.Enabled = editable && !user.PasswordExpired;
        this.chkLocked.Checked = user.AccountLocked;
        // Password fields apply only to Database authentication on an editable user.
        this.lbPassword.Enabled = this.edPassword.Enabled = this.edConfirmPassword.Enabled = this.lbConfirmPassword.Enabled = editable && ((user.Authentication == Authentications.Database) == true);
        this.lbName.Enabled = this.lbTablespaceDefault.Enabled = this.lbTablespaceTemporary.Enabled = this.cbTablespacesDefault.Enabled = this.cbTablespacesTemporary.Enabled = this.cbAuthentication.Enabled = this.lbProfile.Enabled = this.lbAuthentication.Enabled = this.cbProfile.Enabled = editable;
        // The external name needs Global authentication, an editable user and server support, all
        // three.
        this.edExternal.Enabled = this.lbExternal.Enabled = (user.Authentication == Authentications.Global) & editable & authenticationSupported;
        this.chkLocked.Enabled = editable & authenticationSupported;
        // The expired box stays enabled only when the user is editable, not already expired, and
        // the server supports authentication.
        this.chkExpired.Enabled &= authenticationSupported;
      }
    }

    /// <summary>
    /// Lays out a three-column grid with labels in column 0 and editors in column 1. Eleven fixed
    /// 28-pixel rows are followed by one auto-size row. It also sets margins and sizes on the name
    /// and password controls, which it does not create here.
    /// </summary>
    private void InitializeComponent()
    {
      this.lbTablespaceDefault = new LabelControl();
      this.lbTablespaceTemporary = new LabelControl();
      this.cbDefaultCollation = new ComboBoxEdit();
      this.cbTablespacesDefault = new ComboBoxEdit();
      this.cbTablespacesTemporary = new ComboBoxEdit();
      this.chkExpired = new CheckEdit();
      this.chkLocked = new CheckEdit();
      this.cbAuthentication = new ComboBoxEdit();
      this.lbProfile = new LabelControl();
      this.cbProfile = new ComboBoxEdit();
      this.edExternal = new TextEdit();
      this.lbExternal = new LabelControl();
      this.lbAuthentication = new LabelControl();
      this.lbDefaultCollation = new LabelControl();
      this.tableLayoutPanel = new TableLayoutPanel();
      this.edConfirmPassword.Properties.BeginInit();
      this.edPassword.Properties.BeginInit();
      this.edPrivilegeGroupName.Properties.BeginInit();
      this.cbDefaultCollation.Properties.BeginInit();
      this.cbTablespacesDefault.Properties.BeginInit();
      this.cbTablespacesTemporary.Properties.BeginInit();
      this.chkExpired.Properties.BeginInit();
      this.chkLocked.Properties.BeginInit();
      this.cbAuthentication.Properties.BeginInit();
      this.cbProfile.Properties.BeginInit();
      this.edExternal.Properties.BeginInit();
      this.tableLayoutPanel.SuspendLayout();
      base.SuspendLayout();
      this.lbName.Margin = new Padding(4);
      this.edPrivilegeGroupName.Margin = new Padding(4);
      this.edPrivilegeGroupName.Size = new Size(300, 20);
      this.lbAuthentication.AutoSizeMode = LabelAutoSizeMode.Horizontal;
      this.lbAuthentication.Margin = new Padding(4);
      this.lbAuthentication.Name = "lbAuthentication";
      this.lbAuthentication.Size = new Size(0x4a, 13);
      this.lbAuthentication.TabIndex = 2;
      this.lbAuthentication.Text = "Authentication:";
      this.cbAuthentication.Margin = new Padding(4);
      this.cbAuthentication.Name = "cbAuthentication";
      this.cbAuthentication.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
      this.cbAuthentication.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      this.cbAuthentication.Size = new Size(300, 20);
      this.cbAuthentication.TabIndex = 3;
      this.cbAuthentication.SelectedIndexChanged += new EventHandler(this.cbAuthentication_SelectedIndexChanged);
      this.lbExternal.AutoSizeMode = LabelAutoSizeMode.Horizontal;
      this.lbExternal.Margin = new Padding(4);
      this.lbExternal.Name = "lbExternal";
      this.lbExternal.Size = new Size(0x4a, 13);
      this.lbExternal.TabIndex = 4;
      this.lbExternal.Text = "External Name:";
      this.edExternal.EditValue = "";
      this.edExternal.Margin = new Padding(4);
      this.edExternal.Name = "edExternal";
      this.edExternal.Size = new Size(300, 20);
      this.edExternal.TabIndex = 5;
      this.edExternal.TextChanged += new EventHandler(this.edExternal_TextChanged);
      this.lbPassword.Margin = new Padding(4);
      this.lbPassword.TabIndex = 4;
      this.edPassword.Margin = new Padding(4);
      this.edPassword.Size = new Size(300, 20);
      this.edPassword.TabIndex = 5;
      this.edPassword.TextChanged += new EventHandler(this.password_TextChanged);
      this.lbConfirmPassword.Margin = new Padding(4);
      this.lbConfirmPassword.TabIndex = 6;
      this.edConfirmPassword.Margin = new Padding(4);
      this.edConfirmPassword.Size = new Size(300, 20);
      this.edConfirmPassword.TabIndex = 7;
      this.edConfirmPassword.TextChanged += new EventHandler(this.password_TextChanged);
      this.lbTablespaceDefault.AutoSizeMode = LabelAutoSizeMode.Horizontal;
      this.lbTablespaceDefault.Margin = new Padding(4);
      this.lbTablespaceDefault.Name = "lbTablespaceDefault";
      this.lbTablespaceDefault.Size = new Size(0x5e, 13);
      this.lbTablespaceDefault.TabIndex = 8;
      this.lbTablespaceDefault.Text = "Default tablespace:";
      this.lbTablespaceTemporary.AutoSizeMode = LabelAutoSizeMode.Horizontal;
      this.lbTablespaceTemporary.Margin = new Padding(4);
      this.lbTablespaceTemporary.Name = "lbTablespaceTemporary";
      this.lbTablespaceTemporary.Size = new Size(0x6f, 13);
      this.lbTablespaceTemporary.TabIndex = 10;
      this.lbTablespaceTemporary.Text = "Temporary tablespace:";
      this.cbDefaultCollation.Margin = new Padding(4);
      this.cbDefaultCollation.Name = "cbDefaultCollation";
      this.cbDefaultCollation.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
      this.cbDefaultCollation.Size = new Size(300, 20);
      this.cbDefaultCollation.TabIndex = 14;
      this.cbDefaultCollation.SelectedIndexChanged += new EventHandler(this.cbDefaultCollation_SelectedIndexChanged);
      this.cbDefaultCollation.QueryPopUp += new CancelEventHandler(this.cbDefaultCollation_QueryPopUp);
      this.cbTablespacesDefault.Margin = new Padding(4);
      this.cbTablespacesDefault.Name = "cbTablespacesDefault";
      this.cbTablespacesDefault.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
      this.cbTablespacesDefault.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      this.cbTablespacesDefault.Size = new Size(300, 20);
      this.cbTablespacesDefault.TabIndex = 9;
      this.cbTablespacesDefault.SelectedIndexChanged += new EventHandler(this.cbTablespacesDefault_SelectedIndexChanged);
      this.cbTablespacesTemporary.Margin = new Padding(4);
      this.cbTablespacesTemporary.Name = "cbTablespacesTemporary";
      this.cbTablespacesTemporary.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
      this.cbTablespacesTemporary.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      this.cbTablespacesTemporary.Size = new Size(300, 20);
      this.cbTablespacesTemporary.TabIndex = 11;
      this.cbTablespacesTemporary.SelectedIndexChanged += new EventHandler(this.cbTablespacesTemporary_SelectedIndexChanged);
      this.chkExpired.Margin = new Padding(4);
      this.chkExpired.Name = "chkExpired";
      this.chkExpired.Properties.AutoWidth = true;
      this.chkExpired.Properties.Caption = "Password expired";
      this.chkExpired.Size = new Size(0x6b, 0x13);
      this.chkExpired.TabIndex = 14;
      this.chkExpired.CheckedChanged += new EventHandler(this.chkExpired_CheckedChanged);
      this.chkLocked.Margin = new Padding(4);
      this.chkLocked.Name = "chkLocked";
      this.chkLocked.Properties.AutoWidth = true;
      this.chkLocked.Properties.Caption = "Account locked";
      this.chkLocked.Size = new Size(94, 0x13);
      this.chkLocked.TabIndex = 15;
      this.chkLocked.CheckedChanged += new EventHandler(this.chkLocked_CheckedChanged);
      this.lbProfile.AutoSizeMode = LabelAutoSizeMode.Horizontal;
      this.lbProfile.Margin = new Padding(4);
      this.lbProfile.Name = "lbProfile";
      this.lbProfile.Size = new Size(34, 13);
      this.lbProfile.TabIndex = 12;
      this.lbProfile.Text = "Profile:";
      this.cbProfile.Margin = new Padding(4);
      this.cbProfile.Name = "cbProfile";
      this.cbProfile.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
      this.cbProfile.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      this.cbProfile.Size = new Size(300, 20);
      this.cbProfile.TabIndex = 13;
      this.cbProfile.SelectedIndexChanged += new EventHandler(this.cbProfile_SelectedIndexChanged);
      this.cbProfile.QueryPopUp += new CancelEventHandler(this.cbProfile_QueryPopUp);
      this.lbDefaultCollation.AutoSizeMode = LabelAutoSizeMode.Horizontal;
      this.lbDefaultCollation.Margin = new Padding(4);
      this.lbDefaultCollation.Name = "lbDefaultCollation";
      this.lbDefaultCollation.Size = new Size(0x2d, 13);
      this.lbDefaultCollation.TabIndex = 0x10;
      this.lbDefaultCollation.Text = "Collation:";
      this.tableLayoutPanel.ColumnCount = 3;
      this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
      this.tableLayoutPanel.Controls.Add(this.lbName, 0, 0);
      this.tableLayoutPanel.Controls.Add(this.edPrivilegeGroupName, 1, 0);
      this.tableLayoutPanel.Controls.Add(this.lbAuthentication, 0, 1);
      this.tableLayoutPanel.Controls.Add(this.cbAuthentication, 1, 1);
      this.tableLayoutPanel.Controls.Add(this.lbExternal, 0, 2);
      this.tableLayoutPanel.Controls.Add(this.edExternal, 1, 2);
      this.tableLayoutPanel.Controls.Add(this.lbPassword, 0, 3);
      this.tableLayoutPanel.Controls.Add(this.edPassword, 1, 3);
      this.tableLayoutPanel.Controls.Add(this.lbConfirmPassword, 0, 4);
      this.tableLayoutPanel.Controls.Add(this.edConfirmPassword, 1, 4);
      this.tableLayoutPanel.Controls.Add(this.lbTablespaceDefault, 0, 5);
      this.tableLayoutPanel.Controls.Add(this.cbTablespacesDefault, 1, 5);
      this.tableLayoutPanel.Controls.Add(this.lbTablespaceTemporary, 0, 6);
      this.tableLayoutPanel.Controls.Add(this.cbTablespacesTemporary, 1, 6);
      this.tableLayoutPanel.Controls.Add(this.lbProfile, 0, 7);
      this.tableLayoutPanel.Controls.Add(this.cbProfile, 1, 7);
      this.tableLayoutPanel.Controls.Add(this.lbDefaultCollation, 0, 8);
      this.tableLayoutPanel.Controls.Add(this.cbDefaultCollation, 1, 8);
      this.tableLayoutPanel.Controls.Add(this.chkExpired, 1, 9);
      this.tableLayoutPanel.Controls.Add(this.chkLocked, 1, 10);
      this.tableLayoutPanel.Dock = DockStyle.Fill;
      this.tableLayoutPanel.Margin = new Padding(0);
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      this.tableLayoutPanel.Padding = new Padding(8);
      this.tableLayoutPanel.RowCount = 12;
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize, 100f));
      this.tableLayoutPanel.Size = new Size(100, 320);
      this.tableLayoutPanel.TabIndex = 0;
      base.AutoScaleDimensions = new SizeF(6f, 13f);
      base.AutoScaleMode = AutoScaleMode.Font;
      base.Controls.Add(this.tableLayoutPanel);
      base.Name = "OracleUserEditorPage";
      base.Size = new Size(0x13b, 0xd7);
      this.edConfirmPassword.Properties.EndInit();
      this.edPassword.Properties.EndInit();
      this.edPrivilegeGroupName.Properties.EndInit();
      this.cbDefaultCollation.Properties.EndInit();
      this.cbTablespacesDefault.Properties.EndInit();
      this.cbTablespacesTemporary.Properties.EndInit();
      this.chkExpired.Properties.EndInit();
      this.chkLocked.Properties.EndInit();
      this.cbAuthentication.Properties.EndInit();
      this.cbProfile.Properties.EndInit();
      this.edExternal.Properties.EndInit();
      this.tableLayoutPanel.ResumeLayout(false);
      base.ResumeLayout(false);
      base.PerformLayout();
    }

    /// <summary>
    /// Replaces the English captions set in InitializeComponent with resource strings.
    /// </summary>
    private void InitializeLocalization()
    {
      this.lbTablespaceDefault.Text = OracleObjectEditorsRes.OracleUserEditorPage_lbTablespaceDefault_Text;
      this.lbTablespaceTemporary.Text = OracleObjectEditorsRes.OracleUserEditorPage_lbTablespaceTemporary_Text;
      this.chkExpired.Text = OracleObjectEditorsRes.OracleUserEditorPage_chkExpired_Text;
      this.chkLocked.Text = OracleObjectEditorsRes.OracleUserEditorPage_chkLocked_Text;
      this.lbProfile.Text = OracleObjectEditorsRes.OracleUserEditorPage_lbProfile_Text;
      this.lbExternal.Text = OracleObjectEditorsRes.OracleUserEditorPage_lbExternal_Text;
      this.lbAuthentication.Text = OracleObjectEditorsRes.OracleUserEditorPage_lbAuthentication_Text;
    }

    private void cbAuthentication_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Reverses the mapping used at load: index 0 becomes enum value 1. The enabled state of the
      // external and password fields follows the selection even while loading.
      Authentications authentications = (Authentications) Enum.ToObject(typeof(Authentications), this.cbAuthentication.SelectedIndex + 1);
      if (!base.Loading)
      {
        ((OracleUser) base.LocalObject).Authentication = authentications;
        this.WasChanged = true;
      }
      this.edExternal.Enabled = this.lbExternal.Enabled = authentications == Authentications.Global;
      this.lbPassword.Enabled = this.edPassword.Enabled = this.edConfirmPassword.Enabled = this.lbConfirmPassword.Enabled = authentications == Authentications.Database;
    }

    private void cbTablespacesDefault_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The Loading check keeps the programmatic selections made during load from being written
      // back or marking the page changed.
      if (!base.Loading)
      {
        ((OracleUser) base.LocalObject).DefaultTablespace = (string) this.cbTablespacesDefault.SelectedItem;
        this.WasChanged = true;
      }
    }

    private void cbTablespacesTemporary_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!base.Loading)
      {
        ((OracleUser) base.LocalObject).TemporaryTablespace = (string) this.cbTablespacesTemporary.SelectedItem;
        this.WasChanged = true;
      }
    }

    private void cbProfile_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!base.Loading)
      {
        OracleUser localObject = (OracleUser) base.LocalObject;
        // Comparing the text first avoids marking a change when the popup reload restores the same
        // profile.
        if (localObject.Profile != this.cbProfile.Text)
        {
          localObject.Profile = this.cbProfile.Text;
          this.WasChanged = true;
        }
      }
    }

    private void cbDefaultCollation_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!base.Loading)
      {
        OracleUser localObject = (OracleUser) base.LocalObject;
        if (localObject.Collation != this.cbDefaultCollation.Text)
        {
          localObject.Collation = this.cbDefaultCollation.Text;
          this.WasChanged = true;
        }
      }
    }

    private void chkExpired_CheckedChanged(object sender, EventArgs e)
    {
      if (!base.Loading)
      {
        ((OracleUser) base.LocalObject).PasswordExpired = this.chkExpired.Checked;
        this.WasChanged = true;
      }
    }

    private void chkLocked_CheckedChanged(object sender, EventArgs e)
    {
      if (!base.Loading)
      {
        ((OracleUser) base.LocalObject).AccountLocked = this.chkLocked.Checked;
        this.WasChanged = true;
      }
    }

    private void edExternal_TextChanged(object sender, EventArgs e)
    {
      if (!base.Loading)
      {
        ((OracleUser) base.LocalObject).ExternalName = this.edExternal.Text;
        this.WasChanged = true;
      }
    }

    /// <summary>
    /// Runs at most once per load. It expands the Profiles node, synchronizes the hierarchy, lists
    /// its children's display texts and restores the sync state, then puts back the user's current
    /// profile text.
    /// </summary>
    private void cbProfile_QueryPopUp(object sender, CancelEventArgs e)
    {
      if (!this.profilesLoaded)
      {
        ServiceManager.Wait.Start();
        try
        {
          this.cbProfile.Properties.Items.Clear();
          INode node = base.Hierarchy.ExpandPath(GlossaryRes.Profiles, false, true, true);
          if (node != null)
          {
            base.Hierarchy.Synchronize();
            try
            {
              foreach (INode node2 in base.Hierarchy.GetChildren(node))
              {
                this.cbProfile.Properties.Items.Add(node2.DisplayText);
              }
            }
            finally
            {
              base.Hierarchy.RestoreSyncState();
            }
          }
          this.cbProfile.Text = ((OracleUser) base.LocalObject).Profile;
        }
        finally
        {
          // The wait indicator stops and profilesLoaded is set even when loading fails, so no
          // retry happens until the next LoadToControlsInternal.
          ServiceManager.Wait.Stop();
          this.profilesLoaded = true;
        }
      }
    }

    /// <summary>
    /// Unlike profiles, collations are refilled from GetCollations every time the drop-down opens.
    /// The user's collation text is restored afterwards because clearing the items disturbs it.
    /// </summary>
    private void cbDefaultCollation_QueryPopUp(object sender, CancelEventArgs e)
    {
      this.cbDefaultCollation.Properties.Items.Clear();
      this.cbDefaultCollation.Properties.Items.AddRange(OracleDbObjectUtils.GetCollations());
      this.cbDefaultCollation.Text = ((OracleUser) base.LocalObject).Collation;
    }

    private void password_TextChanged(object sender, EventArgs e)
    {
      // Only records that a password was typed; the text itself is not read here.
      this.passwordChanged = true;
    }

    // Fields
    private TableLayoutPanel tableLayoutPanel;
    private LabelControl lbTablespaceDefault;
    private LabelControl lbTablespaceTemporary;
    private LabelControl lbDefaultCollation;
    private ComboBoxEdit cbDefaultCollation;
    private ComboBoxEdit cbTablespacesDefault;
    private ComboBoxEdit cbTablespacesTemporary;
    private IContainer components;
    private ComboBoxEdit cbAuthentication;
    private CheckEdit chkExpired;
    private CheckEdit chkLocked;
    private LabelControl lbProfile;
    private ComboBoxEdit cbProfile;
    private TextEdit edExternal;
    private LabelControl lbExternal;
    private LabelControl lbAuthentication;
    /// <summary>
    /// True once the full profile list has been fetched for the current load.
    /// </summary>
    private bool profilesLoaded;
    /// <summary>
    /// Read by AfterApplyChanges; reset to false by each LoadToControlsInternal.
    /// </summary>
    private bool passwordChanged;
  }
}

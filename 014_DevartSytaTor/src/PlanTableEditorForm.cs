/*
 * A dialog for choosing between creating a new plan table and assigning an existing one, with
 * cbTables serving as both a name box and a pick list. The assign option is enabled and
 * preselected only when _tableNames holds entries at the time the constructor runs. Toggling the
 * option switches cbTables between an editable name and a read-only list of _tableNames, and the
 * typed name is remembered in _tableName. TableName exposes _tableName to the caller.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Devart.SytaTor.Utils;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor
{
  internal class PlanTableEditorForm : SizeableDialog
  {
    public PlanTableEditorForm(IDataConnectionSupport reader)
    {
		  _reader = reader;
		  InitializeComponent();
      ApplyResources();
      Font = VisualStyleConstants.FontUI;

      // The dropdown button stays hidden in create mode; rbAssign_CheckedChanged shows it only
      // while assigning.
      cbTables.Properties.Buttons[0].Visible = false;
      // When names exist, setting Checked raises CheckedChanged, which fills the list and selects
      // the first name. The shared radio group index unchecks rbCreate.
      rbAssign.Enabled = _tableNames.Count > 0;
      rbAssign.Checked = _tableNames.Count > 0;

      HelpKeyword = HelpKeywords.AssignPlanTable;
    }

    public string TableName => _tableName;

    private static ISchemaObjectNameConverter ResolveNameConverter(Guid providerId)
    {
      IIocContainer container = ServiceManager.GetContainer(providerId);
      return container.Resolve<ISchemaObjectNameConverter>();
    }

    #region Table names
    /// <summary>
    /// Runs the query through QueryHelper and appends the first column of each row, as a string, to
    /// tableNames without clearing existing entries. A null reader passed to the callback adds
    /// nothing. Errors are shown to the user and then rethrown, so the caller still sees the
    /// failure.
    /// </summary>
    private static void LoadTableNames(IDataConnectionSupport reader, IList<string> tableNames, string query)
    {
      var filler = new ReaderReadDelegate(sa =>
      {
        if (sa == null) return;

        while(sa.Read())
        {
          tableNames.Add(sa.GetString(0));
        }
      });
      
      try
      {
        QueryHelper.ExecuteReader(reader, query, filler, null);
      }
      catch (Exception e)
      {
        ServiceManager.Messages.ShowError((IWin32Window)null, e);
        throw;
      }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// components is disposed only on explicit disposal; base.Dispose runs in both cases.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Controls declaration

    private SimpleButton btOk;
    private LabelControl lbName;
    private IDataConnectionSupport _reader;
    private SimpleButton btHelp;
    private SimpleButton btCancel;
    private CheckEdit rbCreate;
    private CheckEdit rbAssign;
    private ComboBoxEdit cbTables;
    private System.ComponentModel.Container components;
    /// <summary>
    /// Starts empty and holds the name typed in create mode, captured when the user switches to
    /// assign mode.
    /// </summary>
    private string _tableName = "";
    private IList<string> _tableNames= new List<string>();

    #endregion
    /// <summary>
    /// The English captions set at the end are replaced by the OracleRes strings when the
    /// constructor calls ApplyResources right afterwards.
    /// </summary>
    private void InitializeComponent()
    {
        btOk = new SimpleButton();
        btHelp = new SimpleButton();
        btCancel = new SimpleButton();
        lbName = new LabelControl();
        rbCreate = new CheckEdit();
        rbAssign = new CheckEdit();
        cbTables = new ComboBoxEdit();
        SuspendLayout();
        //
        // btOk
        //
        btOk.Location = new System.Drawing.Point(80, 112);
        btOk.Name = "btOk";
        btOk.Size = new System.Drawing.Size(75, 24);
        btOk.TabIndex = 4;
        btOk.Click += new EventHandler(btOk_Click);
        //
        // btHelp
        //
        btHelp.Location = new System.Drawing.Point(240, 112);
        btHelp.Name = "btHelp";
        btHelp.Size = new System.Drawing.Size(75, 24);
        btHelp.TabIndex = 6;
        btHelp.Click += new EventHandler(btHelp_Click);
        //
        // btCancel
        //
        btCancel.DialogResult = DialogResult.Cancel;
        btCancel.Location = new System.Drawing.Point(160, 112);
        btCancel.Name = "btCancel";
        btCancel.Size = new System.Drawing.Size(75, 24);
        btCancel.TabIndex = 5;
        //
        // lbName
        //
        lbName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lbName.Location = new System.Drawing.Point(8, 8);
        lbName.Name = "lbName";
        lbName.Size = new System.Drawing.Size(152, 23);
        lbName.TabIndex = 0;
        //
        // rbCreate
        //
        rbCreate.Properties.AutoWidth = true;
        rbCreate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio06;
        rbCreate.Properties.RadioGroupIndex = 0;
        rbCreate.Checked = true;
        rbCreate.Location = new System.Drawing.Point(16, 56);
        rbCreate.Name = "rbCreate";
        rbCreate.Size = new System.Drawing.Size(280, 24);
        rbCreate.TabIndex = 2;
        rbCreate.TabStop = true;
        //
        // rbAssign
        //
        rbAssign.Properties.AutoWidth = true;
        rbAssign.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio06;
        rbAssign.Properties.RadioGroupIndex = 0;
        rbAssign.Location = new System.Drawing.Point(16, 80);
        rbAssign.Name = "rbAssign";
        rbAssign.Size = new System.Drawing.Size(280, 24);
        rbAssign.TabIndex = 3;
        rbAssign.CheckedChanged += new EventHandler(rbAssign_CheckedChanged);
        //
        // cbTables
        //
        cbTables.EditValue = @"PLAN_TABLE";
        cbTables.Location = new System.Drawing.Point(8, 24);
        cbTables.Name = "cbTables";
        cbTables.Size = new System.Drawing.Size(310, 22);
        cbTables.TabIndex = 1;
        //
        // PlanTableEditorForm
        //
        AcceptButton = btOk;
        AutoScaleBaseSize = new System.Drawing.Size(5, 14);
        CancelButton = btCancel;
        ClientSize = new System.Drawing.Size(326, 146);
        Controls.AddRange(new Control[] {
                                            rbAssign,
                                            rbCreate,
                                            btCancel,
                                            btHelp,
                                            btOk,
                                            cbTables,
                                            lbName});
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "PlanTableEditorForm";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ResumeLayout(false);
        btOk.Text = "OK";
        btHelp.Text = "Help";
        btCancel.Text = "Cancel";
        lbName.Text = "Enter name of the plan table";
        rbCreate.Text = "Create a new table";
        rbAssign.Text = "Assign an existing table";
        Text = "Assign Plan Table";
    }
    #endregion

    private void ApplyResources()
    {
      btOk.Text = OracleRes.PlanTableEditorForm_btOk_Text;
      btHelp.Text = OracleRes.PlanTableEditorForm_btHelp_Text;
      btCancel.Text = OracleRes.PlanTableEditorForm_btCancel_Text;
      lbName.Text = OracleRes.PlanTableEditorForm_lbName_Text;
      rbCreate.Text = OracleRes.PlanTableEditorForm_rbCreate_Text;
      rbAssign.Text = OracleRes.PlanTableEditorForm_rbAssign_Text;
      Text = OracleRes.PlanTableEditorForm_this_Text;
    }

    private void btOk_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Opens the same help topic that the constructor assigns to HelpKeyword.
    /// </summary>
    private void btHelp_Click(object sender, EventArgs e)
    {
      ServiceManager.Help.ShowHelpFromF1Keyword(HelpKeywords.AssignPlanTable);
    }

    private void rbAssign_CheckedChanged(object sender, EventArgs e)
    {
      // Captured first, because both branches below overwrite cbTables.Text.
      string oldText = cbTables.Text;

      cbTables.Properties.Buttons[0].Visible = rbAssign.Checked;
      cbTables.Properties.Items.Clear();

      if (rbAssign.Checked)
      {
        _tableName = oldText;

        cbTables.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        // With no known tables, the box is emptied rather than left showing the typed name.
        if (_tableNames.Count > 0)
        {
          foreach (string tableName in _tableNames)
            cbTables.Properties.Items.Add(tableName);
          cbTables.SelectedIndex = 0;
        }
        else
          cbTables.Text = "";
      }
      else
      {
        cbTables.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
        // Restores the name saved when assign mode was entered.
        cbTables.Text = _tableName;
      }
    }
    /// <summary>
    /// Upper-case plan table column names, including the ones OqPlanItem reads from each row: id,
    /// parent_id, cost, cardinality, bytes, operation, options, object_owner, object_name,
    /// optimizer and the partition bounds.
    /// </summary>
    private static string[] PlanTableColumnNames = new string[] {"STATEMENT_ID","TIMESTAMP","REMARKS","OPERATION","OPTIONS","OBJECT_NODE",
    "OBJECT_OWNER","OBJECT_NAME", "OBJECT_INSTANCE", "OBJECT_TYPE", "OPTIMIZER", "SEARCH_COLUMNS","ID", "PARENT_ID","POSITION",
    "COST", "CARDINALITY", "BYTES","OTHER_TAG", "PARTITION_START", "PARTITION_STOP", "PARTITION_ID", "OTHER"};
  }
}

/*
 * A wizard page of eight check boxes that turns the user's choices into one combined Parameters
 * flag value for the export wizard. The constructor tags each box with its flag. LoadStateInternal
 * enables or disables boxes by the wizard's Mode and unchecks any box that ends up disabled.
 * SaveState then ORs together the flags of the boxes that are both enabled and checked and stores
 * the result in SelParams. If the page's wizard is not an ExportWizard, both methods stop after
 * the base call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Devart.Shell.Wizards;
using Devart.Shell;

using Devart.SytaTor;

namespace Devart.SytaTor.Wizards.Export
{
  public class ExportOptionsPage : WizardPage
  {
    private DevExpress.XtraEditors.CheckEdit chkDirect;
    private DevExpress.XtraEditors.CheckEdit chkConsistent;
    private DevExpress.XtraEditors.CheckEdit chkCompress;
    private DevExpress.XtraEditors.CheckEdit chkGrants;
    private DevExpress.XtraEditors.CheckEdit chkTriggers;
    private DevExpress.XtraEditors.CheckEdit chkRows;
    private DevExpress.XtraEditors.CheckEdit chkConstraints;
    private DevExpress.XtraEditors.CheckEdit chkIndexes;
    private System.Windows.Forms.Label lbTopPan;
    private DevExpress.XtraEditors.LabelControl lbAdditional;
    private System.Windows.Forms.Label lbBottomPan;
    private DevExpress.XtraEditors.LabelControl lbSettings;

    private System.ComponentModel.Container components = null;

    public ExportOptionsPage(IWizard wizard) : base(wizard)
    {
      InitializeComponent();
      InitializeLanguage();

      // SaveState unboxes each CheckEdit's Tag as Parameters, so every CheckEdit in Controls must
      // get a flag here or that cast fails.
      this.chkCompress.Tag = Parameters.Compress;
      this.chkConsistent.Tag = Parameters.Consistent;
      this.chkConstraints.Tag = Parameters.Constraints;
      this.chkDirect.Tag = Parameters.Direct;
      this.chkGrants.Tag = Parameters.Grants;
      this.chkIndexes.Tag = Parameters.Indexes;
      this.chkRows.Tag = Parameters.Rows;
      this.chkTriggers.Tag = Parameters.Triggers;

      // Both labels keep a fixed 2-pixel height; with their Fixed3D border they show as thin rules
      // next to the two section headings.
      this.lbTopPan.Height = this.lbBottomPan.Height = 2;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Mode decides which boxes stay usable. Tablespace mode disables Rows, Indexes, Compress,
    /// Consistent and Direct. Table mode enables Direct only while QueryTables is empty; for
    /// example, one query table disables it. Grants, Triggers and Constraints are never disabled
    /// here.
    /// </summary>
    protected override void LoadStateInternal(bool reload)
    {
      base.LoadStateInternal(reload);

      Export.ExportWizard wizard = this.Wizard as Export.ExportWizard;
      if (wizard == null)
        return;

      var isTablespace = wizard.Mode == Modes.Tablespace;
      chkRows.Enabled = chkIndexes.Enabled = !isTablespace;
      chkCompress.Enabled = chkConsistent.Enabled = !isTablespace;

      if (wizard.Mode == Modes.Table)
        chkDirect.Enabled = (wizard.QueryTables.Length == 0);
      else if (wizard.Mode == Modes.Tablespace)
        chkDirect.Enabled = false;
      else
        chkDirect.Enabled = true;

      // A disabled box is also unchecked. If a later load enables it again, it stays unchecked.
      for (int i = 0; i < Controls.Count; ++i)
      {
        if (Controls[i] is DevExpress.XtraEditors.CheckEdit && !Controls[i].Enabled)
          ((DevExpress.XtraEditors.CheckEdit)Controls[i]).Checked = false;
      }
    }

    public override void SaveState()
    {
      base.SaveState();

      Export.ExportWizard wizard = this.Wizard as Export.ExportWizard;
      if (wizard == null)
        return;

      // For example, if only Rows and Grants are enabled and checked, SelParams becomes Rows |
      // Grants. If no box qualifies, it stays Parameters.None.
      Parameters param = Parameters.None;
      for (int i = 0; i < Controls.Count; ++i)
      {
        DevExpress.XtraEditors.CheckEdit check = Controls[i] as DevExpress.XtraEditors.CheckEdit;
        if (check != null && check.Enabled && check.Checked)
          param |= (Parameters)Controls[i].Tag;
      }
      wizard.SelParams = param;
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.chkDirect = new DevExpress.XtraEditors.CheckEdit();
      this.chkConsistent = new DevExpress.XtraEditors.CheckEdit();
      this.chkCompress = new DevExpress.XtraEditors.CheckEdit();
      this.chkGrants = new DevExpress.XtraEditors.CheckEdit();
      this.chkTriggers = new DevExpress.XtraEditors.CheckEdit();
      this.chkRows = new DevExpress.XtraEditors.CheckEdit();
      this.chkConstraints = new DevExpress.XtraEditors.CheckEdit();
      this.chkIndexes = new DevExpress.XtraEditors.CheckEdit();
      this.lbAdditional = new DevExpress.XtraEditors.LabelControl();
      this.lbTopPan = new System.Windows.Forms.Label();
      this.lbSettings = new DevExpress.XtraEditors.LabelControl();
      this.lbBottomPan = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // chkDirect
      // 
      this.chkDirect.Location = new System.Drawing.Point(56, 192);
      this.chkDirect.Name = "chkDirect";
      this.chkDirect.Size = new System.Drawing.Size(104, 18);
      this.chkDirect.TabIndex = 7;
      // 
      // chkConsistent
      // 
      this.chkConsistent.Location = new System.Drawing.Point(160, 160);
      this.chkConsistent.Name = "chkConsistent";
      this.chkConsistent.Size = new System.Drawing.Size(128, 18);
      this.chkConsistent.TabIndex = 6;
      // 
      // chkCompress
      // 
      this.chkCompress.Checked = true;
      this.chkCompress.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkCompress.Location = new System.Drawing.Point(56, 160);
      this.chkCompress.Name = "chkCompress";
      this.chkCompress.Size = new System.Drawing.Size(104, 18);
      this.chkCompress.TabIndex = 5;
      // 
      // chkGrants
      // 
      this.chkGrants.Checked = true;
      this.chkGrants.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkGrants.Location = new System.Drawing.Point(160, 88);
      this.chkGrants.Name = "chkGrants";
      this.chkGrants.Size = new System.Drawing.Size(112, 18);
      this.chkGrants.TabIndex = 4;
      // 
      // chkTriggers
      // 
      this.chkTriggers.Checked = true;
      this.chkTriggers.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkTriggers.Location = new System.Drawing.Point(56, 88);
      this.chkTriggers.Name = "chkTriggers";
      this.chkTriggers.Size = new System.Drawing.Size(104, 18);
      this.chkTriggers.TabIndex = 3;
      // 
      // chkRows
      // 
      this.chkRows.Checked = true;
      this.chkRows.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkRows.Location = new System.Drawing.Point(56, 56);
      this.chkRows.Name = "chkRows";
      this.chkRows.Size = new System.Drawing.Size(104, 18);
      this.chkRows.TabIndex = 0;
      // 
      // chkConstraints
      // 
      this.chkConstraints.Checked = true;
      this.chkConstraints.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkConstraints.Location = new System.Drawing.Point(160, 56);
      this.chkConstraints.Name = "chkConstraints";
      this.chkConstraints.Size = new System.Drawing.Size(112, 18);
      this.chkConstraints.TabIndex = 1;
      // 
      // chkIndexes
      // 
      this.chkIndexes.Checked = true;
      this.chkIndexes.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkIndexes.Location = new System.Drawing.Point(272, 56);
      this.chkIndexes.Name = "chkIndexes";
      this.chkIndexes.Size = new System.Drawing.Size(96, 18);
      this.chkIndexes.TabIndex = 2;
      // 
      // lbAdditional
      // 
      this.lbAdditional.AutoSize = true;
      this.lbAdditional.Location = new System.Drawing.Point(40, 24);
      this.lbAdditional.Name = "lbAdditional";
      this.lbAdditional.Size = new System.Drawing.Size(177, 17);
      this.lbAdditional.TabIndex = 29;
      // 
      // lbTopPan
      // 
      this.lbTopPan.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lbTopPan.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbTopPan.Location = new System.Drawing.Point(184, 32);
      this.lbTopPan.Name = "lbTopPan";
      this.lbTopPan.Size = new System.Drawing.Size(264, 2);
      this.lbTopPan.TabIndex = 30;
      // 
      // lbSettings
      // 
      this.lbSettings.AutoSize = true;
      this.lbSettings.Location = new System.Drawing.Point(40, 128);
      this.lbSettings.Name = "lbSettings";
      this.lbSettings.Size = new System.Drawing.Size(55, 17);
      this.lbSettings.TabIndex = 31;
      // 
      // lbBottomPan
      // 
      this.lbBottomPan.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lbBottomPan.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbBottomPan.Location = new System.Drawing.Point(88, 134);
      this.lbBottomPan.Name = "lbBottomPan";
      this.lbBottomPan.Size = new System.Drawing.Size(360, 2);
      this.lbBottomPan.TabIndex = 32;
      // 
      // ExportOptionsPage
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                   this.lbSettings,
                                                                   this.lbAdditional,
                                                                   this.chkGrants,
                                                                   this.chkTriggers,
                                                                   this.chkRows,
                                                                   this.chkConstraints,
                                                                   this.chkIndexes,
                                                                   this.chkDirect,
                                                                   this.chkConsistent,
                                                                   this.chkCompress,
                                                                   this.lbTopPan,
                                                                   this.lbBottomPan});
      this.Location = new System.Drawing.Point(0, 72);
      this.Name = "ExportOptionsPage";
      this.Size = new System.Drawing.Size(500, 270);
      this.ResumeLayout(false);
      this.chkDirect.Text = "&Direct";
      this.chkConsistent.Text = "Con&sistent";
      this.chkCompress.Text = "Com&press";
      this.chkGrants.Text = "&Grants";
      this.chkTriggers.Text = "&Triggers";
      this.chkRows.Text = "Table &rows";
      this.chkConstraints.Text = "C&onstraints";
      this.chkIndexes.Text = "&Indexes";
      this.lbAdditional.Text = "Additional objects to export";
      this.lbSettings.Text = "Settings";
    }

    #endregion

    /// <summary>
    /// This must run after InitializeComponent, because the designer code assigns the literal texts
    /// last and these resource strings must replace them.
    /// </summary>
    private void InitializeLanguage()
    {
      chkDirect.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_chkDirect_Text;
      chkConsistent.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_chkConsistent_Text;
      chkCompress.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_chkCompress_Text;
      chkGrants.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_chkGrants_Text;
      chkTriggers.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_chkTriggers_Text;
      chkRows.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_chkRows_Text;
      chkConstraints.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_chkConstraints_Text;
      chkIndexes.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_chkIndexes_Text;
      lbAdditional.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_lbAdditional_Text;
      lbSettings.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportOptionsPage_lbSettings_Text;
    }
  }
}

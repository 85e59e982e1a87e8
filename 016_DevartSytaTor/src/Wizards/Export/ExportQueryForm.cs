/*
 * A resizable dialog where the user types a SQL query used to filter rows from the exported
 * tables; the Query property reads and writes that text. The constructor swaps the designer's
 * placeholder RichTextBox for a SQL code editor and gives it an editor source. It also records two
 * scopes and a default-name map tied to the connection's database. The class also describes its
 * own environment for code completion: provider id, scopes, default owners and a script state that
 * carries the server's AnsiQuotes setting. Each time the dialog is shown, it builds a new
 * completion host, and it disposes that host when the dialog closes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Devart.SytaTor;
using Devart.SytaTor.DeclarationRepository;
using Devart.Shell;

namespace Devart.SytaTor.Wizards.Export
{
  internal class ExportQueryForm : Devart.Shell.Controls.SizeableDialog, Devart.SytaTor.ISqlCompleteEnvironmentDescriptor
  {
    private DevExpress.XtraEditors.LabelControl lbFilter;
    /// <summary>
    /// The designer creates a RichTextBox here. The field is then passed by reference to
    /// SubstituteControl, so afterwards Query and the layout code use whatever control that call
    /// leaves in it.
    /// </summary>
    private System.Windows.Forms.Control edQuery;
    private DevExpress.XtraEditors.SimpleButton btOK;
    private DevExpress.XtraEditors.SimpleButton btCancel;

    private readonly System.ComponentModel.IContainer _components;
    private readonly Devart.SytaTor.IDataConnectionSupport _dcs;
    private readonly Devart.SytaTor.IDefaultNameMap _defaultNames;
    private Devart.SytaTor.ISqlCompleteWindowHostHelper _sqlCompleteWindowHost;
    private readonly Devart.Shell.ICodeEditor _sqlTextBox;
    /// <summary>
    /// Makes sure the forced layout pass in OnVisibleChanged runs only on the first show.
    /// </summary>
    private bool _firstShown = true;

    /// <summary>
    /// Holds exactly two entries: ActiveScope, followed by the connection's scope moniker.
    /// </summary>
    private readonly List<string> _legalScopes = new List<string>();

    public ExportQueryForm(Devart.SytaTor.IDataConnectionSupport dataConnectionSupport)
    {
      InitializeComponent();
      InitializeLanguage();

      _dcs = dataConnectionSupport;
      _sqlTextBox = Devart.Shell.ServiceManager.TextEditors.CreateEditor(Devart.Shell.TextEditorType.Sql);
      Devart.Shell.Common.Utils.MiscUtils.SubstituteControl(_sqlTextBox, ref edQuery, false);
      this.HelpKeyword = HelpKeywords.ExportAdditionalQuery;

      var languageService = Devart.Shell.ServiceManager.GetService<Devart.SytaTor.ILanguageService>();
      languageService.CreateEditorSource(_sqlTextBox);

      // The editor's moniker is the same string that is listed first in LegalScopes.
      _sqlTextBox.EditorSource.Moniker = ActiveScope;
      _legalScopes.Add(ActiveScope);
      _legalScopes.Add(SqlCompleteUtils.GetConnectionScopeMoniker(dataConnectionSupport));
      _defaultNames = Devart.Shell.ServiceManager.GetContainer(dataConnectionSupport.Provider).Resolve<Devart.SytaTor.IDefaultNameMap>();
      // GetDefaultOwners returns this one map for every caret position, with the connection's
      // database set as the current owner.
      _defaultNames.SetCurrentOwner(DeclarationType.Database, dataConnectionSupport.Database);

      // The dialog opens 100 pixels wider than its minimum size. With a 380x200 minimum, that
      // gives 480x200.
      this.Size = new Size(this.MinimumSize.Width + 100, this.MinimumSize.Height);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        _components?.Dispose();
      base.Dispose(disposing);
    }

    internal string Query
    {
      get { return edQuery.Text; }
      set { edQuery.Text = value; }
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);

      // OnResize lays out controls only once a handle exists, so the first time the dialog becomes
      // visible it forces one layout pass.
      if (Visible && _firstShown)
      {
        _firstShown = false;
        OnResize(EventArgs.Empty);
      }
    }

    #region Help

    protected override void OnHelpRequested(HelpEventArgs hlpevent)
    {
      // The event is marked handled after the dialog's own help topic is shown; the base handler
      // still runs.
      ServiceManager.Help.ShowHelpFromF1Keyword(HelpKeywords.ExportAdditionalQuery, null);
      hlpevent.Handled = true;

      base.OnHelpRequested(hlpevent);
    }

    #endregion

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);

      if (this.IsHandleCreated)
      {
        // The editor is centred using its left margin, and the filter label is given the same
        // width. With client width 456, Left 16, label top 8, label height 42 and Cancel at top
        // 200, the editor gets width 424, top 52 and height 140.
        edQuery.Width = ClientSize.Width - edQuery.Left * 2;
        lbFilter.Width = edQuery.Width;
        edQuery.Top = lbFilter.Top + lbFilter.Height + 2;

        edQuery.Height = btCancel.Top - edQuery.Top - 8;
      }
    }

    #region InitializeComponent

    private void InitializeComponent()
    {
      this.lbFilter = new DevExpress.XtraEditors.LabelControl();
      this.edQuery = new System.Windows.Forms.RichTextBox();
      this.btOK = new DevExpress.XtraEditors.SimpleButton();
      this.btCancel = new DevExpress.XtraEditors.SimpleButton();
      this.SuspendLayout();
      // 
      // lbFilter
      // 
      this.lbFilter.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lbFilter.Appearance.Options.UseTextOptions = true;
      this.lbFilter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lbFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
      this.lbFilter.Location = new System.Drawing.Point(16, 8);
      this.lbFilter.Name = "lbFilter";
      this.lbFilter.Size = new System.Drawing.Size(424, 42);
      this.lbFilter.AutoSize = false;
      this.lbFilter.TabIndex = 0;
      // 
      // edQuery
      // 
      this.edQuery.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left))));
      this.edQuery.Location = new System.Drawing.Point(16, 52);
      this.edQuery.Name = "edQuery";
      this.edQuery.Size = new System.Drawing.Size(424, 140);
      this.edQuery.TabIndex = 1;
      // 
      // btOK
      // 
      this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
      this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btOK.Location = new System.Drawing.Point(288, 200);
      this.btOK.Name = "btOK";
      this.btOK.Size = new System.Drawing.Size(72, 25);
      this.btOK.TabIndex = 2;
      // 
      // btCancel
      // 
      this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
      this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btCancel.Location = new System.Drawing.Point(368, 200);
      this.btCancel.Name = "btCancel";
      this.btCancel.Size = new System.Drawing.Size(72, 25);
      this.btCancel.TabIndex = 3;
      // 
      // ExportQueryForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.CancelButton = this.btCancel;
      this.ClientSize = new System.Drawing.Size(456, 237);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                   this.lbFilter,
                                                                   this.btCancel,
                                                                   this.btOK,
                                                                   this.edQuery});
      this.HelpButton = true;
      this.MinimumSize = new System.Drawing.Size(380, 200);
      this.Name = "ExportQueryForm";
      this.VisibleChanged += new System.EventHandler(this.ExportQueryForm_VisibleChanged);
      this.ResumeLayout(false);
      this.lbFilter.Text = "You can specify a query to filter the data rows from the exported tables. The query must be applicable to all of the tables.";
      this.btOK.Text = "OK";
      this.btCancel.Text = "Cancel";
      this.Text = "Additional query";
    }
    #endregion

    private void InitializeLanguage()
    {
      lbFilter.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportQueryForm_lbFilter_Text;
      btOK.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportQueryForm_btOK_Text;
      btCancel.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportQueryForm_btCancel_Text;
      this.Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportQueryForm_this_Text;
    }

    private void UninitSqlCompleteWindowHost()
    {
      if (_sqlCompleteWindowHost != null)
      {
        _sqlCompleteWindowHost.Dispose();
        _sqlCompleteWindowHost = null;
      }
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      
      // Any host left over from an earlier show is disposed first, so repeated showings never keep
      // two hosts.
      UninitSqlCompleteWindowHost();
      _sqlCompleteWindowHost = Devart.Shell.ServiceManager.GetContainer(_dcs.Provider).Resolve<Devart.SytaTor.ISqlCompleteWindowHostHelper>(_sqlTextBox, this, null);
      _sqlCompleteWindowHost.CreateAdapter(null);
      // Adds the connection database's server scope after the completion adapter is created.
      SqlCompleteUtils.AddServerScope(_dcs, _dcs.Database);
    }

    protected override void OnClosed(EventArgs e)
    {
      // The completion host is released before the base close processing runs.
      UninitSqlCompleteWindowHost();
      base.OnClosed(e);
    }

    private void ExportQueryForm_VisibleChanged(object sender, System.EventArgs e)
    {
      // This also runs when the form is hidden, not only when it is shown.
      edQuery.Focus();
    }

    #region Implementation of ISqlCompleteEnvironmentDescriptor

    public Guid FactoryId => _dcs.Provider;

    public string ActiveScope => "950AB5CF-457C-406b-885D-9ACB109E1346";

    public IList<string> LegalScopes => _legalScopes;

    public IDataConnectionSupport ConnectionSupport => _dcs;

    public IDefaultNameMap GetDefaultOwners(Point caretPosition)
    {
      return _defaultNames;
    }

    public ISqlScriptState GetScriptState(Point caretPosition)
    {
      // The editor's script state is cloned, so the AnsiQuotes change below applies to the copy
      // that is returned.
      var scriptState = (ISqlScriptState) ((IDbEditorSource)_sqlTextBox.EditorSource).GetScriptState(
        caretPosition, TextAction.Edit).Clone();
      // The server property must hold a boxed bool; any other value makes this cast throw.
      scriptState.AnsiQuotes = (bool) _dcs.ServerInformation.GetProperty("AnsiQuotes");
      return scriptState;
    }

    #endregion Implementation of ISqlCompleteEnvironmentDescriptor
  }
}

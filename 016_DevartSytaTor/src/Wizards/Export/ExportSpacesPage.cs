/*
 * A wizard page where the user picks tablespaces from the connection, with a check box that
 * controls whether those tablespaces are also passed to the wizard as objects. On the first load
 * it builds a TablespaceDataSourceHierarchy and subscribes to its refresh events, then fills the
 * selection tree from it. Each of those events, and each selection change, calls UpdateButtons, so
 * Next stays disabled while a refresh is running. SaveState stops any running refresh and writes
 * the chosen names into Tablespaces as a quoted list. When the check box is checked, it also fills
 * SelTablespaces with the tablespace objects. Dispose stops the refresh, unsubscribes and disposes
 * the hierarchy.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.SytaTor;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.DbObjectsUI;
using Devart.SytaTor.DbObjects;

using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.Wizards.Export
{
  public class ExportSpacesPage : WizardPage
  {
    private Devart.Windows.Forms.XtraEditors.DCheckEdit chkReadOnly;
    private ObjectSelectControl ocSpaces;
    /// <summary>
    /// Once set, later loads skip building the tree again, even when reload is true.
    /// </summary>
    private bool _initialized;
    private bool _hasSelection;
    private IDataConnectionHierarchy _hierarchy;

    /// <summary>
    /// The handlers are stored in fields so that Uninit removes the same delegate instances that
    /// were subscribed.
    /// </summary>
    private EventHandler _refreshed;
    private EventHandler<NodeEventArgs> _refreshStarted;
    private EventHandler<HierarchyAsyncErrorEventArgs> _asyncError;

    private System.ComponentModel.Container components = null;

    public ExportSpacesPage(IWizard wizard) : base(wizard)
    {
      Name = "ExportSpacesPage";
      Padding = Devart.Windows.Forms.Paddings.DefaultPadding;

      ocSpaces = new ObjectSelectControl
      {
        Name = "ocSpaces",
        Dock = DockStyle.Fill,
        UseFullName = true,
        ShowHeader = true,
        LeftText = OracleSR.ExportSpacesPage_LeftText,
        RightText = OracleSR.ExportSpacesPage_RightText
      };

      chkReadOnly = new Devart.Windows.Forms.XtraEditors.DCheckEdit
      {
        Name = "chkReadOnly",
        Checked = true,
        Text = Devart.SytaTor.Oracle.OracleSchemaToolsRes.ExportSpacesPage_chkReadOnly_Text
      };

      var tableLayoutPanel = new Devart.Windows.Forms.DTableLayoutPanel
      {
        Name = "tlpMain"
      };

      // The selection control sits in row 0, spans both columns and fills the remaining space; the
      // check box sits below it in row 1.
      tableLayoutPanel.BeginLayout()
        .Add(ocSpaces, 0, 0).ColSpan(2).FillVertically(100f).FillHorizontally(1, 100f)
        .Add(chkReadOnly, 0, 1)
        .EndLayout();

      Controls.Add(tableLayoutPanel);
      Devart.Windows.Forms.Scaling.AutoScale(this, AutoScaleMode.Font);

      ocSpaces.SelectedObjectsChanged += ocSpaces_SelectedObjectsChanged;
      _refreshStarted = NodeStateChanged;
      _refreshed = RefreshCompleted;
      _asyncError = RefreshError;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Exceptions from stopping the refresh are swallowed, so the hierarchy still gets released
        // and base.Dispose still runs.
        try
        {
          ocSpaces.StopRefresh(false);
        }
        catch
        {
        }

        if (_hierarchy != null)
          Uninit();

        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Continuing needs at least one selected tablespace and no refresh in progress.
    /// </summary>
    protected override bool CanContinue => ocSpaces.SelectedObjectsCount > 0 && !IsRefreshing;

    private bool IsRefreshing => _hierarchy.IsRefreshing;

    protected override void LoadStateInternal(bool reload)
    {
      base.LoadStateInternal(reload);
      _hasSelection = true;

      if (_initialized)
        return;

      _initialized = true;
      ExportWizard wizard = this.Wizard as ExportWizard;
      // The page is already marked initialized at this point, so if there is no wizard or
      // connection now, later loads never build the tree.
      if (wizard == null || wizard.ConnectionSupport == null)
        return;
             
      if (_hierarchy != null)
        Uninit();
      _hierarchy = new TablespaceDataSourceHierarchy(wizard.ConnectionSupport);
      _hierarchy.RefreshStarted += _refreshStarted;
      _hierarchy.Refreshed += _refreshed;
      _hierarchy.AsyncError += _asyncError;

      ocSpaces.InitializeTree(_hierarchy);
    }

    public override void SaveState()
    {
      base.SaveState();

      ExportWizard wizard = this.Wizard as ExportWizard;
      if (wizard == null)
        return;

      // All buttons are disabled while the refresh is stopped. The finally block re-enables them
      // even if StopRefresh throws, and UpdateButtons then applies the refresh rule again.
      Wizard.SetButtonsState(WizardButtons.All, false);
      try
      {
        ocSpaces.StopRefresh(true);
      }
      finally
      {
        Wizard.SetButtonsState(WizardButtons.All, true);
      }

      UpdateButtons();      

      string selectedItems = String.Empty;
      wizard.SelTablespaces.Clear();
      // Each SelectedObjects value is a SortedList whose entries map a name key to its INode.
      foreach (DictionaryEntry obj1 in ocSpaces.SelectedObjects)
      {
        var layer = (System.Collections.SortedList)obj1.Value;
        foreach (DictionaryEntry obj2 in layer)
        {
          // Each name is wrapped in Apostrof and ApostrofComa. Once the string is longer than 2,
          // the final two characters are trimmed from the end. For example, a 20-character string
          // loses the characters at positions 18 and 19.
          selectedItems += Devart.SytaTor.Constants.Apostrof + obj2.Key.ToString() + Devart.SytaTor.Constants.ApostrofComa;
          // Because SelTablespaces was cleared above, it stays empty when the check box is
          // unchecked.
          if (chkReadOnly.Checked)
          {
            INode node = (INode)obj2.Value;
            wizard.SelTablespaces.Add((OracleTablespace)node.NodeObject);
          }
        }
      }

      if (selectedItems.Length > 2)
        selectedItems = selectedItems.Remove(selectedItems.Length - 2, 2);
      wizard.Tablespaces = selectedItems;

      _hasSelection = selectedItems.Length > 0;
    }

    protected override void UpdateButtons()
    {
      base.UpdateButtons();

      // Next is enabled again only when the hierarchy reports that it is not refreshing.
      Wizard.SetButtonsState(WizardButtons.Next, !IsRefreshing);
    }

    private void Uninit()
    {
      // Handlers are detached before disposal, so a disposed hierarchy cannot call back into this
      // page.
      _hierarchy.RefreshStarted -= _refreshStarted;
      _hierarchy.Refreshed -= _refreshed;
      _hierarchy.AsyncError -= _asyncError;

      ObjectExtensions.TryDispose(_hierarchy);
      _hierarchy = null;
    }

    /// <summary>
    /// All four event handlers below do the same thing, which keeps the buttons in step with the
    /// refresh state and the selection.
    /// </summary>
    private void NodeStateChanged(object sender, NodeEventArgs e)
    {
      UpdateButtons();
    }

    private void RefreshCompleted(object sender, EventArgs e)
    {
      UpdateButtons();
    }

    private void RefreshError(object sender, AsyncExceptionEventArgs e)
    {
      UpdateButtons();
    }

    private void ocSpaces_SelectedObjectsChanged(object sender, EventArgs e)
    {
      UpdateButtons();
    }
  }

  internal class TablespaceDataSourceHierarchy : DataConnectionHierarchy
  {
    public TablespaceDataSourceHierarchy(IDataConnectionSupport dataConnectionSupport) : base(dataConnectionSupport)
    {
    }

    /// <summary>
    /// Every call returns the connection's whole Tablespaces property, whatever the parent object
    /// or level. If that property is not an IList, the result is null.
    /// </summary>
    protected override IList DoCreateChildren(Devart.SytaTor.Data.IDbCommandExtension command, object hierarchyObject, bool topLevel,
      System.Threading.CancellationToken cancellationToken)
    {
      return ConnectionSupport.GetProperty("Tablespaces") as IList;
    }
  }
}

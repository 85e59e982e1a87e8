/*
 * Builds the search window's controls in code and runs one search at a time. FindOrStop serves as
 * both Find and Stop: while a search runs it cancels it, otherwise it picks the connection, fills
 * the schemas when needed and starts an ObjectSearchOperation. For a data search, a
 * DataSearchObjectsOperation first gathers the tables and views. Operations report from other
 * threads, so their handlers return to the UI thread with BeginInvoke to clear running, list the
 * results and restore the button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Common.AsyncOperation;
using Devart.Shell.Controls;
using Devart.SytaTor.SqlSearch.Provider;

namespace Devart.SytaTor.SqlSearch
{
  /// <summary>
  /// The Search tool window of a provider: a pattern, what to search (object names, source text,
  /// data), the object types and the schemas; Find runs the provider's search on the Database
  /// Explorer's connection (else the default one) on a worker thread, and lists what it finds. A
  /// double click selects the found object in the Database Explorer.
  /// </summary>
  public class SqlSearchToolWindow : ToolWindowControl
  {
    /// <summary>
    /// Indexed by the mode combo's SelectedIndex, so its order must match the three items the
    /// constructor adds: by name, full text, data.
    /// </summary>
    private static readonly ObjectSearchMode[] Modes = { ObjectSearchMode.SearchModeExtended, ObjectSearchMode.SearchModeFullText, ObjectSearchMode.SearchModeBySchemaName };

    private readonly Guid provider;
    private readonly TextBox pattern = new TextBox { Dock = DockStyle.Fill };
    private readonly Button find = new Button { Text = CommonServicesSR.SqlSearchFind, AutoSize = true, Dock = DockStyle.Right };
    private readonly ComboBox mode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
    private readonly CheckBox matchCase = new CheckBox { Text = CommonServicesSR.SqlSearchMatchCase, AutoSize = true };
    private readonly CheckedListBox types = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
    private readonly CheckedListBox schemas = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
    private readonly ListView results = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
    private readonly Label status = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 18 };
    /// <summary>
    /// The connection the schemas were read from; searches and SelectInExplorer use it.
    /// </summary>
    private IDataConnection connection;
    /// <summary>
    /// The operation in progress, or null. It is set when an operation starts and cleared in its
    /// Done handler, and while set the button stops instead of finding.
    /// </summary>
    private AsyncUIOperation running;

    public SqlSearchToolWindow(Guid provider)
    {
      this.provider = provider;
      mode.Items.AddRange(new object[] { CommonServicesSR.SqlSearchByName, CommonServicesSR.SqlSearchFullText, CommonServicesSR.SqlSearchData });
      mode.SelectedIndex = 0;
      // Each mode has its own object types, so the list is refilled, all checked again.
      mode.SelectedIndexChanged += (s, e) => FillTypes();
      find.Click += (s, e) => FindOrStop();
      pattern.KeyDown += (s, e) =>
      {
        if (e.KeyCode == Keys.Enter)
        {
          FindOrStop();
        }
      };
      // The first column's title comes from the provider; the other titles are fixed.
      foreach (string column in new[] { GetPropertyDisplayName("SqlSearchColumnDatabase"), "Name", "Type", "Found" })
      {
        results.Columns.Add(column, 120);
      }
      results.DoubleClick += (s, e) => SelectInExplorer();

      Panel top = new Panel { Dock = DockStyle.Top, Height = 26 };
      top.Controls.Add(pattern);
      top.Controls.Add(find);
      FlowLayoutPanel options = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
      options.Controls.Add(mode);
      options.Controls.Add(matchCase);
      SplitContainer lists = new SplitContainer { Dock = DockStyle.Top, Height = 130 };
      lists.Panel1.Controls.Add(types);
      lists.Panel2.Controls.Add(schemas);
      // Results is added first so it fills whatever the controls docked top and bottom leave.
      Controls.Add(results);
      Controls.Add(new Splitter { Dock = DockStyle.Top });
      Controls.Add(lists);
      Controls.Add(options);
      Controls.Add(top);
      Controls.Add(status);
      // Types are filled now; schemas wait for the first Find, when a connection is chosen.
      FillTypes();
    }

    /// <summary>
    /// Resolved anew from the provider's container on every use.
    /// </summary>
    private IDbObjectFindProvider FindProvider => ServiceManager.GetContainer(provider).Resolve<IDbObjectFindProvider>();

    private string GetPropertyDisplayName(string name) => ServiceManager.GetContainer(provider).Resolve<ISearchResultItemProvider>().GetPropertyDisplayName(name);

    private ObjectSearchMode SearchMode => Modes[mode.SelectedIndex];

    private void FillTypes()
    {
      types.Items.Clear();
      foreach (string type in FindProvider.GetSearchObjectTypes(SearchMode).Distinct())
      {
        types.Items.Add(type, true);
      }
    }

    /// <summary>
    /// The schemas of the connection, read again when it changed; its own is checked.
    /// </summary>
    private void FillSchemas(IDbObjectFindProvider findProvider)
    {
      IDataConnection current = ServiceManager.GetService<IExplorerService>().CurrentConnection;
      // The Explorer's connection counts only when it belongs to this provider.
      if (current == null || current.Provider != provider)
      {
        current = ServiceManager.GetService<IDataConnectionService>().GetDefaultConnection(provider);
      }
      // With the same connection and schemas already listed, nothing is reread, so the user's
      // checks stay.
      if (current == null || current == connection && schemas.Items.Count > 0)
      {
        return;
      }
      connection = current;
      findProvider.ConnectionSupport = connection.ConnectionSupport;
      schemas.Items.Clear();
      foreach (string schema in findProvider.GetAvailableDatabases())
      {
        // Only the connection's own database starts checked, and not if it is a system one.
        schemas.Items.Add(schema, schema == connection.ConnectionSupport.Database && !findProvider.IsSystemDatabase(schema));
      }
    }

    private void FindOrStop()
    {
      if (running != null)
      {
        // A click while a search runs cancels it; running is cleared when Done arrives, not here.
        running.Cancel();
        return;
      }
      try
      {
        IDbObjectFindProvider findProvider = FindProvider;
        FillSchemas(findProvider);
        if (connection == null)
        {
          return;
        }
        // Set on every search, because FillSchemas only sets it when the connection changed.
        findProvider.ConnectionSupport = connection.ConnectionSupport;
        findProvider.FindOptions.MatchCase = matchCase.Checked;
        var operation = new ObjectSearchOperation(findProvider)
        {
          SearchMode = SearchMode,
          Pattern = pattern.Text,
          Types = types.CheckedItems.Cast<string>().ToList(),
          Databases = schemas.CheckedItems.Cast<string>().ToList()
        };
        results.Items.Clear();
        // A data search first needs the tables and views of the checked schemas.
        if (SearchMode == ObjectSearchMode.SearchModeBySchemaName)
        {
          FindDataObjects(findProvider, operation);
        }
        else
        {
          Run(operation);
        }
      }
      catch (Exception exception)
      {
        ServiceManager.HandleException(this, exception);
      }
    }

    /// <summary>
    /// A data search reads the chosen schemas' tables and views first.
    /// </summary>
    private void FindDataObjects(IDbObjectFindProvider findProvider, ObjectSearchOperation operation)
    {
      // Collects, by type, schema.name for each table and view the first operation finds.
      operation.FindObjects = new Dictionary<string, HashSet<string>> { { "Table", new HashSet<string>() }, { "View", new HashSet<string>() } };
      var dataObjects = new global::SqlSearch.DataSearchObjectsOperation((database, tables, views) =>
      {
        operation.FindObjects["Table"].UnionWith(tables.Select(t => database + "." + t));
        operation.FindObjects["View"].UnionWith(views.Select(v => database + "." + v));
      });
      // Done is handled on the UI thread. An error finishes the search and is reported; otherwise,
      // unless cancelled, the search itself starts.
      dataObjects.Done += (s, e) => BeginInvoke(new Action(() =>
      {
        running = null;
        if (e.Error != null)
        {
          Finish(e);
        }
        else if (!e.Cancelled)
        {
          Run(operation);
        }
      }));
      // While the tables are being read, running is this first operation, so Stop cancels it.
      running = dataObjects;
      find.Text = CommonServicesSR.SqlSearchStop;
      dataObjects.RunAsync(operation.Databases.ToList(), findProvider);
    }

    private void Run(ObjectSearchOperation operation)
    {
      // The handlers are added to this operation only, which is new for each search.
      operation.StatusTextChanged += (s, e) => BeginInvoke(new Action(() => status.Text = operation.StatusText));
      operation.Done += (s, e) => BeginInvoke(new Action(() =>
      {
        running = null;
        foreach (DbObjectInfo info in operation.Results)
        {
          // A child object is shown as Parent.Name; Tag keeps its DbObjectInfo for the double
          // click.
          results.Items.Add(new ListViewItem(new[] { info.Schema, info.Parent == null ? info.Name : info.Parent + "." + info.Name, info.Type, info.Details }) { Tag = info });
        }
        Finish(e);
        // Set after Finish, so the count replaces any last progress message.
        status.Text = string.Format(CommonServicesSR.SqlSearchFinished, operation.Results.Count);
      }));
      running = operation;
      find.Text = CommonServicesSR.SqlSearchStop;
      operation.Start(false);
    }

    private void Finish(AsyncOperationEventArgs e)
    {
      find.Text = CommonServicesSR.SqlSearchFind;
      if (e.Error != null)
      {
        ServiceManager.HandleException(this, e.Error);
      }
    }

    private void SelectInExplorer()
    {
      // Acts only on a single selected row, and only once a connection has been chosen.
      if (results.SelectedItems.Count == 1 && connection != null)
      {
        IDbObject dbObject = ServiceManager.GetContainer(provider).Resolve<IDbObjectProvider>().GetObject(connection.ConnectionSupport, (DbObjectInfo)results.SelectedItems[0].Tag);
        ServiceManager.GetService<IExplorerService>().Select(dbObject);
      }
    }
  }
}

/*
 * Keeps each run in two places kept in step: the _history list and a top-level tree node whose Tag
 * is the run. A run's child nodes hold its result elements and, last, its properties DataTable.
 * Selecting a node goes through ShowNode to the status control. The toolbar buttons call Compare,
 * the status control's copy, or the history serializer resolved from the container, or clear both
 * stores together. Subclasses set captions, row descriptions and images, which results are
 * comparable, the difference threshold Delta and the default result kind through the virtual
 * members.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// A document's profiling runs: a node each (when, total time, query) with a node for each result
  /// (named by its operation) and for the properties; the selected one shows in the status
  /// control, a run its DefaultProfileElementType's result. Compare shows the checked runs' values
  /// of the selected kind side by side; the history is saved and loaded through the provider's
  /// SqlProfilerHistorySerializer.
  /// </summary>
  public class SqlProfilerControl : UserControl, IQueryProfilerControl
  {
    /// <summary>
    /// Used only to resolve the history serializer when saving or loading.
    /// </summary>
    private readonly IIocContainer _container;
    private readonly List<ProfilerHistoryElement> _history = new List<ProfilerHistoryElement>();
    /// <summary>
    /// Check boxes let runs be ticked for Compare; HideSelection is false so the selected node
    /// stays visible after focus moves to the toolbar, because Compare reads it.
    /// </summary>
    private readonly TreeView _runs = new TreeView { Name = "runs", Dock = DockStyle.Left, Width = 300, CheckBoxes = true, HideSelection = false };
    private readonly ToolStrip _toolBar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
    private readonly SqlProfilerStatusControl _status;

    public SqlProfilerControl(IIocContainer container)
    {
      _container = container;
      // CreateStatusControl is virtual and runs inside this constructor, so an override runs
      // before the subclass's own constructor body and must not rely on fields that body sets.
      _status = CreateStatusControl();
      _status.Dock = DockStyle.Fill;
      AddButton(ProviderSR.ProfilerCompare, Compare);
      AddButton(ProviderSR.ProfilerCopy, () =>
      {
        // Copy is forwarded only when the status control reports it can copy.
        if (((IClipboardUser) _status).CanCopy)
          ((IClipboardUser) _status).Copy();
      });
      AddButton(ProviderSR.ProfilerSaveHistory, SaveHistory);
      AddButton(ProviderSR.ProfilerLoadHistory, LoadHistory);
      AddButton(ProviderSR.ProfilerClearHistory, () =>
      {
        // History and tree are cleared together so runs and nodes stay in step.
        _history.Clear();
        _runs.Nodes.Clear();
      });
      _runs.AfterSelect += (sender, e) => ShowNode(e.Node);
      // Windows Forms docks the last-added control first, so the toolbar takes the top, the tree
      // the left, the splitter sits beside the tree and the status control fills the rest.
      Controls.Add(_status);
      Controls.Add(new Splitter { Dock = DockStyle.Left });
      Controls.Add(_runs);
      Controls.Add(_toolBar);
    }

    public IList<ProfilerHistoryElement> History => _history;

    /// <summary>
    /// A difference no larger than Delta is not marked; at 0 any difference is marked.
    /// </summary>
    protected virtual float Delta => 0;

    protected virtual string SqlProfilerComparePropertiesHeader => ProviderSR.ProfilerProperties;

    protected virtual ProfilerElementType DefaultProfileElementType => ProfilerElementType.ServerOutput;

    public void AddHistoryElement(ProfilerHistoryElement element)
    {
      _history.Add(element);
      // The caption uses only the first line of the trimmed query, so "  SELECT 1\nFROM dual"
      // shows as "SELECT 1".
      string query = element.QueryText.Trim().Split('\n')[0].Trim();
      TreeNode node = new TreeNode(string.Format(CultureInfo.CurrentCulture, ProviderSR.ProfilerRun, element.Date, element.TotalTime, query)) { Tag = element };
      foreach (IQueryProfilerElement result in element.Elements)
        node.Nodes.Add(new TreeNode(GetElementOperation(result.ElementType)) { Tag = result });
      // The properties node comes last; ShowNode and Compare tell it apart because its Tag is a
      // DataTable.
      node.Nodes.Add(new TreeNode(ProviderSR.ProfilerProperties) { Tag = element.Properties });
      _runs.Nodes.Add(node);
      node.Expand();
      // Selecting the new node raises AfterSelect, so the new run is shown at once.
      _runs.SelectedNode = node;
    }

    /// <summary>
    /// A row's description (the line under the grid).
    /// </summary>
    public virtual string GetDescription(IQueryProfilerElement element, object item) => null;

    /// <summary>
    /// A row's image, an index of ServiceManager.Images; -1 for none.
    /// </summary>
    public virtual int GetImageIndex(ProfilerElementType elementType, object item) => -1;

    protected virtual string GetElementOperation(ProfilerElementType elementType)
    {
      // Any kind other than QueryPlan gets the session statistics caption.
      return elementType == ProfilerElementType.QueryPlan ? ProviderSR.ProfilerQueryPlan : ProviderSR.ProfilerServerOutput;
    }

    protected virtual SqlProfilerStatusControl CreateStatusControl() => new SqlProfilerStatusControl();

    /// <summary>
    /// Server outputs compare; plans don't.
    /// </summary>
    protected virtual bool CanCompare(IQueryProfilerElement first, IQueryProfilerElement second)
    {
      return first.ElementType == second.ElementType && first.ElementType == ProfilerElementType.ServerOutput;
    }

    private void AddButton(string text, Action click)
    {
      _toolBar.Items.Add(new ToolStripButton(text, null, (sender, e) => click()) { Name = text });
    }

    private void ShowNode(TreeNode node)
    {
      // The tree has two levels, so the run is the node's own Tag for a run node and its parent's
      // Tag for a child node.
      ProfilerHistoryElement run = (ProfilerHistoryElement) (node.Parent ?? node).Tag;
      string caption = string.Format(CultureInfo.CurrentCulture, "{0:T}: ", run.Date);
      if (node.Tag is DataTable properties)
      {
        // Property rows get no description and no image.
        _status.ShowResultsTable(properties, caption + ProviderSR.ProfilerProperties, row => null, row => -1);
        return;
      }
      // A run node shows the result of DefaultProfileElementType, or else the run's first result.
      IQueryProfilerElement element = node.Tag as IQueryProfilerElement ?? run.GetElement(DefaultProfileElementType) ?? run.Elements[0];
      _status.ShowResultsTable((DataTable) element.Data, caption + GetElementOperation(element.ElementType),
        row => GetDescription(element, row), row => GetImageIndex(element.ElementType, row));
    }

    /// <summary>
    /// Compares the checked runs (two or more) on the selected kind of result: each value's row
    /// (matched by name, the first column) with the runs' values and their differences.
    /// </summary>
    private void Compare()
    {
      // Only checked top-level run nodes count; check marks on child nodes are ignored.
      ProfilerHistoryElement[] runs = _runs.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => (ProfilerHistoryElement) n.Tag).ToArray();
      if (runs.Length < 2)
      {
        ServiceManager.Messages.ShowError(this, new MessageException(ProviderSR.ProfilerCompareRuns));
        return;
      }
      if (_runs.SelectedNode?.Tag is DataTable)
      {
        // With the properties node selected, the runs' properties tables are compared, and no
        // result elements are passed.
        _status.ShowCompareResultsTable(CompareTable(runs, runs.Select(r => (DataTable) r.Properties).ToArray()), new List<IQueryProfilerElement>(), SqlProfilerComparePropertiesHeader);
        return;
      }
      // With a run node selected, or nothing selected, the default kind is compared.
      ProfilerElementType elementType = _runs.SelectedNode?.Tag is IQueryProfilerElement selected ? selected.ElementType : DefaultProfileElementType;
      List<IQueryProfilerElement> elements = runs.Select(r => r.GetElement(elementType)).ToList();
      // Every checked run must have a result of this kind, and each must be comparable with the
      // first; under the default CanCompare only server outputs pass.
      if (elements.Contains(null) || elements.Skip(1).Any(e => !CanCompare(elements[0], e)))
      {
        ServiceManager.Messages.ShowError(this, new MessageException(ProviderSR.ProfilerCannotCompare));
        return;
      }
      _status.ShowCompareResultsTable(CompareTable(runs, elements.Select(e => (DataTable) e.Data).ToArray()), elements, GetElementOperation(elementType));
    }

    private DataTable CompareTable(ProfilerHistoryElement[] runs, DataTable[] tables)
    {
      // Columns: the name twice (once as the description), one value column per run captioned with
      // that run's time, and IsDifferent holding a map from run number to difference.
      DataTable table = new DataTable("Compare");
      table.Columns.Add("Name", typeof (string));
      table.Columns.Add("DescriptionField", typeof (string));
      for (int run = 1; run <= runs.Length; run++)
        table.Columns.Add("value" + run, typeof (object)).Caption = runs[run - 1].Date.ToString("T", CultureInfo.CurrentCulture);
      table.Columns.Add("IsDifferent", typeof (object));
      // Every name found in the first column of any table appears once.
      foreach (string name in tables.SelectMany(t => t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0], CultureInfo.InvariantCulture))).Distinct())
      {
        // A run's value is the second column of its first row with that name, or null if the run
        // has no such row; ToNumber turns numeric text into decimals.
        object[] values = tables.Select(t => t.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToString(r[0], CultureInfo.InvariantCulture) == name)?[1]).Select(ToNumber).ToArray();
        Dictionary<int, ProfilerDifference> differences = new Dictionary<int, ProfilerDifference>();
        for (int run = 2; run <= values.Length; run++)
        {
          // Each later run is compared with the first: with Delta 0, a first value of 10 and 12 in
          // run 2 give differences[2] = Greater; missing or non-numeric values are never marked.
          if (values[0] is decimal first && values[run - 1] is decimal value && Math.Abs(value - first) > (decimal) Delta)
            differences[run] = value > first ? ProfilerDifference.Greater : ProfilerDifference.Less;
        }
        // The row's cells line up with the columns added above.
        table.Rows.Add(new object[] { name, name }.Concat(values).Concat(new object[] { differences }).ToArray());
      }
      return table;
    }

    private static object ToNumber(object value)
    {
      // Parsing uses the invariant culture with Float style, so "1.5E3" becomes 1500 while "1,5"
      // stays as text.
      return decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal number) ? number : value;
    }

    private void SaveHistory()
    {
      using (SaveFileDialog dialog = new SaveFileDialog { Filter = ProviderSR.ProfilerHistoryFilter })
      {
        if (dialog.ShowDialog(this) == DialogResult.OK)
          _container.Resolve<SqlProfilerHistorySerializer>().Save(dialog.FileName, _history);
      }
    }

    private void LoadHistory()
    {
      using (OpenFileDialog dialog = new OpenFileDialog { Filter = ProviderSR.ProfilerHistoryFilter })
      {
        if (dialog.ShowDialog(this) != DialogResult.OK)
          return;
        // Loaded runs are added after the current ones; each one is selected as it is added, so
        // the last ends up selected.
        foreach (ProfilerHistoryElement element in _container.Resolve<SqlProfilerHistorySerializer>().Load(dialog.FileName))
          AddHistoryElement(element);
      }
    }
  }
}

/*
 * Shows Oracle profiler results in the shared status control's grid. The DescriptionField column
 * is hidden, and a result table that carries an "Error" extended property is replaced by an error
 * message. In compare mode, a display-text handler appends to each differing value column its
 * percentage change against the first run's column. It reads the per-row "IsDifferent" map of
 * differing run indices from the underlying table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Devart.SytaTor.QueryProfiler;
using Devart.Shell;
using Devart.Shell.Common.Utils;

namespace Devart.SytaTor
{
#pragma warning disable CA1010 // Generic interface should also be implemented
  internal class OracleProfilerStatusControl : SqlProfilerStatusControl, IProfilerElementView, IClipboardUser
#pragma warning restore CA1010 // Generic interface should also be implemented
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of <see cref="OracleProfilerStatusControl"/>.
    /// </summary>
#pragma warning disable CA1500 // Variable names should not match field names
    public OracleProfilerStatusControl()
    {
      // The handler is attached once, in the constructor, so it applies to every table the view
      // shows later.
      ColumnView planView = (ColumnView)VariablesView;
#pragma warning restore CA1500 // Variable names should not match field names
      planView.CustomColumnDisplayText += OnPrintPlanCustomColumnDisplayText;
    }

    public override void ShowCompareResultsTable(DataTable table, IList<IQueryProfilerElement> elements, string caption)
    {
      // Columns are adjusted after the base has built them. BeginUpdate and EndUpdate batch the
      // changes, and finally unlocks the view even if the "DescriptionField" lookup throws.
      base.ShowCompareResultsTable(table, elements, caption);
      VariablesView.BeginUpdate();
      try
      {
        ColumnView planView = (ColumnView)VariablesView;
        planView.Columns["DescriptionField"].Visible = false;
        planView.Columns["DescriptionField"].OptionsFilter.AllowFilter = false;
      }
      finally
      {
        VariablesView.EndUpdate();
      }      
    }

    protected override void ShowResultsTableInternal(DataTable table, string caption)
    {
      // An error table returns here, so the base never binds it and DescriptionField is left
      // alone.
      if (table.ExtendedProperties.ContainsKey("Error"))
      {
        ShowErrorMessage(table.ExtendedProperties["Error"].ToString());
        return;
      }

      base.ShowResultsTableInternal(table, caption);
      ColumnView planView = (ColumnView)VariablesView;
      planView.Columns["DescriptionField"].Visible = false;
    }

    #endregion  Constructors

    #region Event Handlers

    private void OnPrintPlanCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
    {
      ColumnView view = (ColumnView) sender;

      // Compare columns are named "value1", "value2" and so on, and the number after "value" is
      // the run index.
      if (e.Column.FieldName.StartsWith("value") && IsCompare && e.Value != null)
      {
        // Rows are reached through the underlying table in both cases, because ListSourceRowIndex
        // indexes the source list, not the grid's row handles.
        DataRowCollection rows;
        if (view.DataSource is DataTable)
          rows = ((DataTable)view.DataSource).Rows;
        else if (view.DataSource is DataView)
          rows = ((DataView)view.DataSource).Table.Rows;
        else
          throw new InvalidOperationException("Unknown data source.");

#pragma warning disable CA1508 // Avoid dead conditional code
        IDictionary<int, ProfilerDifference> IsDifferent = (IDictionary<int, ProfilerDifference>)rows[e.ListSourceRowIndex]["IsDifferent"];
#pragma warning restore CA1508 // Avoid dead conditional code
        // For field "value3" this parses 3. A suffix that is not an integer makes int.Parse throw.
        int index = int.Parse(e.Column.FieldName.Substring("value".Length), System.Globalization.CultureInfo.InvariantCulture);
        if (IsDifferent.ContainsKey(index))
        {
          // Moving back index-1 columns reaches "value1", the baseline the delta is measured
          // against.
          object currValue = view.GetRowCellValue(view.GetRowHandle(e.ListSourceRowIndex), view.Columns[view.Columns.IndexOf(e.Column) - index + 1]);
          // A null baseline or cell value counts as zero.
          long currValueI64 = (MiscUtils.IsNull(currValue) ? 0 : Convert.ToInt64(currValue));
          long deltaI64 = (MiscUtils.IsNull(e.Value) ? 0 : Convert.ToInt64(e.Value)) - currValueI64;
          // Nothing is appended when the values are equal or the baseline is zero; this also
          // avoids dividing by zero.
          if (deltaI64 == 0 || currValueI64 == 0)
            return;
          // Example: baseline 200 and value 250 give delta 50, and 50 / 200 * 100 = 25, shown as
          // "250 (+25%)". Value 150 gives "150 (-25%)". The cast truncates toward zero, so a
          // change under 1% becomes 0 and is dropped by the next check.
          deltaI64 = (int)(deltaI64 / (float)currValueI64 * 100);
          if (deltaI64 == 0)
            return;
          StringBuilder sb = new StringBuilder(e.Value.ToString());
          sb.Append(' ').Append('(');
          if (deltaI64 > 0)
            sb.Append('+');
          sb.Append(deltaI64).Append('%').Append(')');
          e.DisplayText = sb.ToString();
        }
      }
    }
    #endregion  Event Handlers
  }
}

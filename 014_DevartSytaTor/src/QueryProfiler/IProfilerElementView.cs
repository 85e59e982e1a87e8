using System;
using System.Collections.Generic;
using System.Data;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// Shows a result's table (describe and imageIndex give a row's description and image) or the
  /// comparison of runs.
  /// </summary>
  public interface IProfilerElementView
  {
    void ShowResultsTable(DataTable table, string caption, Func<DataRowView, string> describe, Func<DataRowView, int> imageIndex);

    void ShowCompareResultsTable(DataTable table, IList<IQueryProfilerElement> elements, string caption);
  }
}

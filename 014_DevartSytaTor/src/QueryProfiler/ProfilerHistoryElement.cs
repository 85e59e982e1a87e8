using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// A profiled run: the query, when it ran, its total time (seconds), its properties (a table of
  /// names and values) and its results.
  /// </summary>
  public class ProfilerHistoryElement
  {
    public ProfilerHistoryElement(string queryText, DateTime date, float totalTime, object properties, IEnumerable<IQueryProfilerElement> elements)
    {
      QueryText = queryText;
      Date = date;
      TotalTime = totalTime;
      Properties = properties;
      Elements = elements.ToList();
    }

    public string QueryText { get; }

    public DateTime Date { get; }

    public float TotalTime { get; }

    public object Properties { get; }

    public IList<IQueryProfilerElement> Elements { get; }

    public int ServerVersionNumber { get; set; }

    /// <summary>
    /// The result of that type, or null (a plan-only run has no server output).
    /// </summary>
    public IQueryProfilerElement GetElement(ProfilerElementType elementType) => Elements.FirstOrDefault(e => e.ElementType == elementType);
  }
}

using System.Collections.Generic;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// The runs of a document's profiling mode, as a control shows them.
  /// </summary>
  public interface IQueryProfilerControl
  {
    IList<ProfilerHistoryElement> History { get; }

    void AddHistoryElement(ProfilerHistoryElement element);
  }
}

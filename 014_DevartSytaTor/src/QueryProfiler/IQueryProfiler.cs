using System;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// Profiles the first statement of a query on ConnectionSupport: its plan and, unless PlanOnly,
  /// its run. Profile runs on the caller's thread; Cancel, from another, stops it with an
  /// OperationCanceledException or the server's error.
  /// </summary>
  public interface IQueryProfiler
  {
    IDataConnectionSupport ConnectionSupport { get; set; }

    bool PlanOnly { get; set; }

    ProfilerHistoryElement Profile(string queryText);

    void Cancel();
  }
}

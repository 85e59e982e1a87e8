namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// What a profiling result holds: the statement's execution plan, or what the server tells of
  /// the run (its statistics).
  /// </summary>
  public enum ProfilerElementType
  {
    QueryPlan,
    ServerOutput
  }
}

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// How a run's value differs from the first run's in a comparison.
  /// </summary>
  public enum ProfilerDifference
  {
    Less,
    Greater
  }
}

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// A result of a profiled run; Data is its table.
  /// </summary>
  public interface IQueryProfilerElement
  {
    ProfilerElementType ElementType { get; }

    object Data { get; }
  }
}

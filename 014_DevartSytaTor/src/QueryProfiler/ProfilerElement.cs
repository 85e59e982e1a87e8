/*
 * An immutable pair of a result's kind and its data, which the profiler control reads as a
 * DataTable.
 */
namespace Devart.SytaTor.QueryProfiler
{
  public class ProfilerElement : IQueryProfilerElement
  {
    public ProfilerElement(ProfilerElementType elementType, object data)
    {
      ElementType = elementType;
      Data = data;
    }

    public ProfilerElementType ElementType { get; }

    public object Data { get; }
  }
}

/*
 * Under the QueryProfilerModule feature, maps the shell's profiler, profiler control and history
 * serializer abstractions to their Oracle implementations, so resolving them yields Oracle types.
 */
using Devart.Shell;

namespace Devart.SytaTor.QueryProfiler.Oracle
{
  [IocRegistration(Feature = "QueryProfilerModule")]
  internal class IocModuleRegistration : IIocModuleRegistration
  {
    public void Register(IIocContainerBuilder builder)
    {
      builder.Register<OracleSqlProfiler, IQueryProfiler>();
      builder.Register<OracleProfilerControl, IQueryProfilerControl>();
      builder.Register<OracleProfilerHistorySerializer, SqlProfilerHistorySerializer>();
    }
  }
}

namespace Devart.SytaTor.QueryProfiler.Oracle
{
  /// <summary>
  /// Texts of the Oracle query profiler.
  /// </summary>
  internal static class OracleQueryProfilerSR
  {
    public static string NoPermissionForStatistics => "The session statistics can't be read: the user needs SELECT on V$MYSTAT and V$STATNAME";
  }
}

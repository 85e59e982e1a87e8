/*
 * Fixed English texts for the query profiler's columns, options, toolbar, run captions and
 * messages. Some of them are format strings that callers fill in with String.Format.
 */
namespace Devart.SytaTor
{
  /// <summary>
  /// Texts of the query profiler.
  /// </summary>
  public static class ProviderSR
  {
    public static string ExecutionTime => "Execution time (s)";
    public static string FetchTime => "Fetch time (s)";
    public static string TotalExecutionTime => "Total time (s)";
    /// <summary>
    /// {0} is filled with the number of rows that were read.
    /// </summary>
    public static string ProfilerResultLimited => "Profiling read the first {0} rows of the result";
    public static string OptionsForm_Profiler => "Query Profiler";
    public static string ProfilerNoStatement => "There is no statement to profile";
    public static string ProfilerPlanOnly => "Get the execution plan only (the query is not run)";
    public static string ProfilingMode => "Query Profiling Mode";
    public static string ProfilingModeDescription => "Execute profiles the document's query: its plan, statistics and times";
    public static string Profiler => "Profiler";
    public static string ProfilerCompare => "Compare";
    public static string ProfilerCopy => "Copy";
    public static string ProfilerSaveHistory => "Save History...";
    public static string ProfilerLoadHistory => "Load History...";
    public static string ProfilerClearHistory => "Clear History";
    public static string ProfilerProperties => "Properties";
    /// <summary>
    /// Filled in SqlProfilerControl.AddHistoryElement: {0:T} is the run's time in the long time
    /// pattern, {1:F6} the total seconds with six decimals (2.5 gives "2.500000 s") and {2} the
    /// first line of the query.
    /// </summary>
    public static string ProfilerRun => "{0:T}  {1:F6} s  {2}";
    public static string ProfilerQueryPlan => "Execution plan";
    public static string ProfilerServerOutput => "Session statistics";
    public static string ProfilerCompareRuns => "Check two or more runs to compare";
    public static string ProfilerCannotCompare => "These results of the checked runs can't be compared";
    /// <summary>
    /// Description and pattern alternate between the bars; the XML entry comes first, so the
    /// dialogs offer it by default.
    /// </summary>
    public static string ProfilerHistoryFilter => "Profiler history (*.xml)|*.xml|All files (*.*)|*.*";
  }
}

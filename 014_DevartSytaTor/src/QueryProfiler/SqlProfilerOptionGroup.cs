using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// The profiler's options: PlanOnly, profile only the plan (the query is not run).
  /// </summary>
  public class SqlProfilerOptionGroup : OptionGroupBase
  {
    public SqlProfilerOptionGroup()
    {
      SetDefaults();
    }

    [Persistent, DefaultValue(false)]
    public bool PlanOnly { get; set; }

    /// <summary>
    /// The name of the exported profiler option group whose feature is available.
    /// </summary>
    public static string GroupName => ServiceManager.Exports.Where(t => t.IsSubclassOf(typeof (SqlProfilerOptionGroup)))
      .Select(t => t.GetCustomAttribute<OptionGroupAttribute>())
      .First(a => string.IsNullOrEmpty(a.Feature) || ServiceManager.Features.IsAvailable(a.Feature)).Name;
  }
}

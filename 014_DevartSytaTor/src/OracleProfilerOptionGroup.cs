/*
 * Registers an "OracleProfiler" option group that inherits every setting from the SQL profiler
 * group.
 */
using Devart.SytaTor.QueryProfiler;
using Devart.Shell;

namespace Devart.SytaTor
{
    [OptionGroup(Name = "OracleProfiler", Feature = "QueryProfilerModule")]
    public class OracleProfilerOptionGroup : SqlProfilerOptionGroup
    {
    }
}

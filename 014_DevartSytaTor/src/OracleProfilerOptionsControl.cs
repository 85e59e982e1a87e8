/*
 * Adds a "General" options page under the "OracleProfiler" category at order 180. It behaves as
 * the shared SQL profiler page, and its constructor passes the same "OracleProfiler" name that the
 * option group is registered under.
 */
using Devart.SytaTor.QueryProfiler;
using Devart.Shell;

namespace Devart.SytaTor
{
    [OptionPageCategory("OracleProfiler", Name = "OptionsForm_Profiler", Resource = typeof(ProviderSR), Order = 180)]
    [OptionPage(Id = "ProfilerGeneral", Name = "General", Resource = typeof(GlossaryRes), Category = "OracleProfiler", Feature = "QueryProfilerModule")]
    public class OracleProfilerOptionsControl : SqlProfilerOptionsControl
    {
        #region Constructors

        public OracleProfilerOptionsControl() : base("OracleProfiler")
        {
        }

        #endregion Constructors
    }
}

/*
 * Declares, through attributes alone, a user settings provider for the QueryProfilerModule feature
 * whose general profiler option sits in the OracleProfiler category, with its texts taken from
 * CommonServicesSR.
 */
using Devart.SytaTor.Oracle;
using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor.QueryProfiler.Oracle
{
  [UserSettingsProvider(Feature = "QueryProfilerModule")]
  [UserSettingsOption("OracleProfiler", Category = "OracleProfiler", Name = "UserSettings_ProfilerGeneral", Description = "UserSettings_ProfilerGeneralDescription", Resource = typeof (CommonServicesSR))]
  [OptionsUserSettingsCategory]
  [OracleProfilerUserSettingsCategory]
  internal class ProfilerUserSettingsProvider : UserSettingsProvider
  {
  }
}

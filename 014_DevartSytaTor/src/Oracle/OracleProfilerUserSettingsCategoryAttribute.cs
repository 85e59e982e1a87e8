/*
 * Marks settings as belonging to the Oracle profiler options category, shown under "Options" at
 * order 180, with its display name from ProviderSR.
 */
using Devart.Shell;

namespace Devart.SytaTor.Oracle
{
  public class OracleProfilerUserSettingsCategoryAttribute : UserSettingsCategoryAttribute
  {
    public const string Category = "OracleProfiler";

    public OracleProfilerUserSettingsCategoryAttribute()
      : base("OracleProfiler")
    {
      Name = "OptionsForm_Profiler";
      Resource = typeof (Devart.SytaTor.ProviderSR);
      Order = 180;
      Parent = "Options";
    }
  }
}

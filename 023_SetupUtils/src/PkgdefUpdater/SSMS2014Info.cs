/*
 * Uses the same lookups as SSMS2012Info with version 12.0, so both the registry key and the Addins
 * folder use 12.0.
 */
using Microsoft.Win32;

namespace SetupUtils.PkgdefUpdater
{
  internal class SSMS2014Info : SSMS2012Info
  {
    public override IdeType Type { get { return IdeType.SSMS2014; } }
    public override string TypeString { get { return "SSMS2014"; } }
    public override string VersionString { get { return "12.0"; } }
  }
}

/*
 * Describes SSMS 14.0, found through the AppEnv 14.0 entry. The install directory is the
 * executable's folder, and the Extensions folder logic comes from SSMS2016Info.
 */
using System.IO;
using Microsoft.Win32;

namespace SetupUtils.PkgdefUpdater
{
  internal class SSMS2017Info : SSMS2016Info
  {
    public override IdeType Type { get { return IdeType.SSMS2017; } }
    public override string TypeString { get { return "SSMS2017"; } }
    public override string VersionString { get { return "14.0"; } }

    public override string GetIdeFilePath()
    {
      var regKeyAppPath = string.Format(@"Software\Microsoft\AppEnv\14.0\Apps\ssms_{0}\", VersionString);
      return GetRegistryValue(regKeyAppPath, "StubExePath") ?? string.Empty;
    }

    protected override string GetInstallDir()
    {
      return Path.GetDirectoryName(GetIdeFilePath());
    }
  }
}

/*
 * Describes SSMS 13.0, whose extensions live in an Extensions folder beside the executable rather
 * than under common application data.
 */
using System.IO;

namespace SetupUtils.PkgdefUpdater
{
  internal class SSMS2016Info : SSMS2014Info
  {
    public override IdeType Type { get { return IdeType.SSMS2016; } }
    public override string TypeString { get { return "SSMS2016"; } }
    public override string VersionString { get { return "13.0"; } }

    protected override string GetInstallDir()
    {
      // Tries the AppEnv 10.0 entry first and falls back to 14.0. If both are missing, null
      // reaches GetExtensionsFolder, which then returns null.
      var regKeyAppPath = string.Format( @"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\", VersionString);
      var installDir = GetRegistryValue(regKeyAppPath, "StubExePath");
      if (string.IsNullOrEmpty(installDir))
      {
        regKeyAppPath = string.Format(@"Software\Microsoft\AppEnv\14.0\Apps\ssms_{0}\", VersionString);
        installDir = GetRegistryValue(regKeyAppPath, "StubExePath");
      }
      return Path.GetDirectoryName(installDir);
    }

    public override string GetExtensionsFolder()
    {
      var installDir = GetInstallDir();
      if (string.IsNullOrEmpty(installDir))
        return null;

      return Path.Combine(installDir, "Extensions");
    }
  }
}

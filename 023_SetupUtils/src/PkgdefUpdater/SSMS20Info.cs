/*
 * Describes SSMS 20.0. It keeps the install-directory logic of SSMS2018Info but uses its own
 * version and the 20.0 isolated-shell configuration key.
 */
using System.IO;
using Microsoft.Win32;

namespace SetupUtils.PkgdefUpdater
{
  internal class SSMS20Info : SSMS2018Info
  {
    public override IdeType Type { get { return IdeType.SSMS20; } }
    public override string TypeString { get { return "SSMS20"; } }
    public override string VersionString { get { return "20.0"; } }

    public override string GetIdeFilePath()
    {
      // Reads AppEnv\15.0\Apps\ssms_20.0\StubExePath and returns an empty string when the value is
      // missing.
      var regKeyAppPath = string.Format(@"Software\Microsoft\AppEnv\15.0\Apps\ssms_{0}\", VersionString);
      return GetRegistryValue(regKeyAppPath, "StubExePath") ?? string.Empty;
    }

    public override string GetExtensionsFolder()
    {
      var regKeyExtensionsFolder = @"Software\Microsoft\SQL Server Management Studio\20.0_IsoShell_Config\Initialization";
      var extensionsFolder = "";
      using (var key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32)
        .OpenSubKey(regKeyExtensionsFolder))
      {
        if (key != null)
          extensionsFolder = key.GetValue("ApplicationExtensionsFolder") as string;
      }

      // A per-user setting wins. Otherwise the folder is two levels above the install directory,
      // or null when the install directory is unknown.
      if (!string.IsNullOrEmpty(extensionsFolder))
        return extensionsFolder;

      var installDir = GetInstallDir();
      if (string.IsNullOrEmpty(installDir))
        return null;

      return Path.Combine(installDir, @"..\..\Extensions");
    }
  }
}

/*
 * Describes SSMS 15.0 through the AppEnv 15.0 entry. SSMS19Info and SSMS20Info derive from it. The
 * install directory is the executable's folder. The extensions folder comes from a per-user
 * registry setting when one exists, and otherwise from a path relative to the install directory.
 */
using System.IO;
using Microsoft.Win32;

namespace SetupUtils.PkgdefUpdater
{
  internal class SSMS2018Info : SSMS2016Info
  {
    public override IdeType Type { get { return IdeType.SSMS2018; } }
    public override string TypeString { get { return "SSMS2018"; } }
    public override string VersionString { get { return "15.0"; } }

    public override string GetIdeFilePath()
    {
      var regKeyAppPath = string.Format(@"Software\Microsoft\AppEnv\15.0\Apps\ssms_{0}\", VersionString);
      return GetRegistryValue(regKeyAppPath, "StubExePath") ?? string.Empty;
    }

    protected override string GetInstallDir()
    {
      return Path.GetDirectoryName(GetIdeFilePath());
    }

    public override string GetExtensionsFolder()
    {
      // Reads the 32-bit view of HKCU. A missing key keeps the empty default, and a non-string
      // value becomes null through as. Either case leads to the install-directory fallback.
      var regKeyExtensionsFolder = @"Software\Microsoft\SQL Server Management Studio\18.0_IsoShell_Config\Initialization";
      var extensionsFolder = "";
      using (var key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32)
        .OpenSubKey(regKeyExtensionsFolder))
      {
        if (key != null)
          extensionsFolder = key.GetValue("ApplicationExtensionsFolder") as string;
      }

      if (!string.IsNullOrEmpty(extensionsFolder))
        return extensionsFolder;

      var installDir = GetInstallDir();
      if (string.IsNullOrEmpty(installDir))
        return null;

      // For example, C:\S\Common7\IDE gives C:\S\Common7\IDE\..\..\Extensions. Path.Combine leaves
      // the .. segments as they are.
      return Path.Combine(installDir, @"..\..\Extensions");
    }
  }
}

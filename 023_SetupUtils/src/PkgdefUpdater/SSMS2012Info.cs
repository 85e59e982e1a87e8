/*
 * Locates SSMS 11.0 through the AppEnv 10.0 registry entry and is the base for the later SSMS
 * classes. Its extensions folder is built from the common application data folder instead of the
 * registry, and its ResetVsixLoading does nothing.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace SetupUtils.PkgdefUpdater
{
  internal class SSMS2012Info : IdeInfo
  {
    public override IdeType Type { get { return IdeType.SSMS2012; } }
    public override string TypeString { get { return "SSMS2012"; } }
    public override string VersionString { get { return "11.0"; } }
    public override string IdeFileName { get { return "ssms"; } }

    public override string GetIdeFilePath()
    {
      var regKeyAppPath = string.Format(@"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\", VersionString);
      return GetRegistryValue(regKeyAppPath, "StubExePath");
    }

    public override string GetExtensionsFolder()
    {
      // For example, with the common data folder at C:\ProgramData this gives
      // C:\ProgramData\Microsoft\SQL Server Management Studio\11.0\Addins.
      return Path.Combine(new []
      {Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Microsoft\SQL Server Management Studio", VersionString, @"Addins"});
    }

    internal override void ResetVsixLoading()
    {
    }

    protected override string GetInstallDir()
    {
      var regKeyAppPath = string.Format(@"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\", VersionString);
      // Yields null when the registry value is missing, because Path.GetDirectoryName(null)
      // returns null.
      return Path.GetDirectoryName(GetRegistryValue(regKeyAppPath, "StubExePath"));
    }
  }
}

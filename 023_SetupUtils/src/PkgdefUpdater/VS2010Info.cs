/*
 * Describes Visual Studio 10.0, found through its InstallDir registry value. It is the base for
 * VS2012 through VS2026 and for SSMS21 and SSMS22. Extensions live in InstallDir\Extensions.
 */
using System.IO;
using Microsoft.Win32;

namespace SetupUtils.PkgdefUpdater
{
  internal class VS2010Info : IdeInfo
  {
    public override IdeType Type { get { return IdeType.VS2010; } }
    public override string TypeString { get { return "VS2010"; } }
    public override string VersionString { get { return "10.0"; } }
    public override string IdeFileName { get { return "devenv"; } }
    
    /// <summary>
    /// For example, version 10.0 gives 10.0Exp. VS2017Info overrides this to add the instance id.
    /// </summary>
    public virtual string GetVersionFolder()
    {
      return VersionString + "Exp";
    }
    protected override string GetInstallDir()
    {
      var regKeyAppPath = string.Format("Software\\Microsoft\\VisualStudio\\{0}\\", VersionString);
      return GetRegistryValue(regKeyAppPath, "InstallDir");
    }
    public override string GetIdeFilePath()
    {
      // A missing InstallDir yields the relative path devenv.exe rather than null.
      return Path.Combine(GetInstallDir() ?? string.Empty, "devenv.exe");
    }

    internal override void ResetVsixLoading()
    {
      // Returns quietly when no install directory is found.
      var extensionsFolder = GetExtensionsFolder();
      if (extensionsFolder == null) return;

      // Updates the marker file's write time if the file exists, and otherwise creates it empty.
      // Dispose releases the handle that File.Create opens.
      var configurationChangedFilePath = Path.Combine(extensionsFolder, "extensions.configurationchanged");
      if (File.Exists(configurationChangedFilePath))
        File.SetLastWriteTime(configurationChangedFilePath, System.DateTime.Now);
      else
        File.Create(configurationChangedFilePath).Dispose();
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

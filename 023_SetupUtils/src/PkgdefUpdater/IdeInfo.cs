/*
 * Describes one installed IDE. Each subclass supplies its type, version string and executable
 * name, and says how to find the IDE file, the extensions folder and the install directory, and
 * how to reset extension loading. Subclasses share GetRegistryValue for their registry lookups.
 */
using Microsoft.Win32;

namespace SetupUtils.PkgdefUpdater
{
  internal abstract class IdeInfo
  {
    public abstract IdeType Type { get; }
    public abstract string TypeString { get; }
    public abstract string VersionString { get; }
    public abstract string IdeFileName { get; }

    public abstract string GetIdeFilePath();
    public abstract string GetExtensionsFolder();
    protected abstract string GetInstallDir();
    internal abstract void ResetVsixLoading();

    /// <summary>
    /// Reads from the 32-bit view of HKLM. Returns null when the key or the value is missing, and
    /// otherwise the value's ToString().
    /// </summary>
    protected string GetRegistryValue(string registryPath, string valueName)
    {
      using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
      using (var key = baseKey.OpenSubKey(registryPath, false))
      {
        if (key != null)
        {
          var value = key.GetValue(valueName, null);
          if (value != null)
            return value.ToString();
        }
      }
      return null;
    }

    public override string ToString()
    {
      return "IdeType: " + TypeString + "; Version: " + VersionString + "; FileName: " + IdeFileName;
    }
  }
}

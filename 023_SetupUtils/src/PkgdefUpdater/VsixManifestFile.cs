/*
 * Rewrites .vsixmanifest lines so that asset paths point into InstallDir, inserting it after
 * Path=" or after an Icon, PreviewImage or MefComponent opening tag.
 */
using System.IO;

namespace SetupUtils.PkgdefUpdater
{
  internal class VsixManifestFile : IntegrationFile
  {
    public VsixManifestFile(string filePath, string installDir) : base(filePath, installDir)
    {
    }

    protected override bool UpdateLine(ref string line)
    {
      // Only the first rule that matches applies to a line, and Replace changes every occurrence
      // on that line. For example, Path="A.dll" with C:\P becomes Path="C:\P\A.dll".
      if (line.IndexOf("Microsoft.VisualStudio.MefComponent") != -1)
      {
        line = line.Replace("Path=\"", "Path=\"" + InstallDir + "\\");
        return true;
      }
      if (line.IndexOf("<Icon>") != -1)
      {
        line = line.Replace("<Icon>", "<Icon>" + InstallDir + "\\");
        return true;
      }
      if (line.IndexOf("<PreviewImage>") != -1)
      {
        line = line.Replace("<PreviewImage>", "<PreviewImage>" + InstallDir + "\\");
        return true;
      }
      if (line.IndexOf("<MefComponent>") != -1)
      {
        line = line.Replace("<MefComponent>", "<MefComponent>" + InstallDir + "\\");
        return true;
      }
      return false;
    }
  }
}

/*
 * Rewrites .addin lines containing ROOTDIR, replacing the fixed %ROOTDIR% build path with
 * InstallDir and reporting that the line changed.
 */
namespace SetupUtils.PkgdefUpdater
{
  internal class AddinFile : IntegrationFile
  {
    public AddinFile(string filePath, string installDir) : base(filePath, installDir)
    {
    }

    protected override bool UpdateLine(ref string line)
    {
      if (line.IndexOf("ROOTDIR") != -1)
      {
        line = line.Replace("%ROOTDIR%\\SytaTor\\bin\\Debug", InstallDir);
        return true;
      }
      return false;
    }
  }
}

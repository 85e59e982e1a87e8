/*
 * Holds a text file's lines in memory, lets a subclass rewrite each line through UpdateLine, and
 * then writes the lines to one or more target paths. The constructor reads the whole file at once.
 * UpdateContent must run before SaveContent for changes to appear, and the same lines can be saved
 * to several paths.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SetupUtils.PkgdefUpdater
{
  internal abstract class IntegrationFile
  {
    private List<string> fileLines;

    public string FilePath { get; private set; }
    public string InstallDir { get; private set; }

    protected abstract bool UpdateLine(ref string line);

    public IntegrationFile(string filePath, string installDir)
    {
      fileLines = File.ReadLines(filePath).ToList();
      InstallDir = installDir;
      FilePath = filePath;
    }

    public void SaveContent(string path)
    {
      if (fileLines != null && !string.IsNullOrEmpty(path))
      {
        var dirName = Path.GetDirectoryName(path);
        if (!Directory.Exists(dirName))
          Directory.CreateDirectory(dirName);
        // Lines that a subclass set to null are left out of the output. A missing parent directory
        // is created first.
        File.WriteAllLines(path, fileLines.Where(line => line != null));
      }
    }

    public bool UpdateContent()
    {
      var isUpdated = false;
      for (var i = 0; i < fileLines.Count; i++)
      {
        var line = fileLines[i];
        // The |= operator keeps isUpdated true once any line has changed, and every line is still
        // visited instead of stopping at the first match.
        isUpdated |= UpdateLine(ref line);
        fileLines[i] = line;
      }
      return isUpdated;
    }
  }
}

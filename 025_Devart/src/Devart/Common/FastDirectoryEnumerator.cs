using System.Collections.Generic;
using System.IO;

namespace Devart.Common {
  public static class FastDirectoryEnumerator {

    /// <summary>
    /// True when the folder holds no files and no folders. Entries are read one at a time, so only
    /// the first one is ever fetched.
    /// </summary>
    public static bool IsEmptyDirectory(string directoryPath) {
      using (IEnumerator<string> entries = Directory.EnumerateFileSystemEntries(directoryPath).GetEnumerator())
        return !entries.MoveNext();
    }
  }
}

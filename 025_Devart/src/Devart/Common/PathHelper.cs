/*
 * Static helpers that trim, combine, compare and test file-system path strings. Most entry points
 * first pass input through TrimPath, directly or via TrimAll or GetCanonicalPath, so null and
 * whitespace-padded strings are settled before any splitting or comparison. GetFilePath and
 * GetRelativePath split paths into segments and rebuild them. IsPathInDirectory delegates
 * containment to System.Uri. DirectoryExists adds native open and search calls on top of
 * Directory.Exists.
 */
using System;
using System.IO;
using System.Security.Permissions;
using Interop;

namespace Devart.Common {
  public static class PathHelper {

    /// <summary>
    /// The DirectoryInfo is built only so its constructor can reject malformed input; the result is
    /// whether the path is rooted. A null path throws ArgumentNullException, which the
    /// ArgumentException handler catches, so null gives false.
    /// </summary>
    public static bool IsValidRootDirectory(string path) {
      try {
        DirectoryInfo di = new DirectoryInfo(path);
        return Path.IsPathRooted(path);
      } catch (ArgumentException) {
        return false;
      } catch (PathTooLongException) {
        return false;
      } catch (NotSupportedException) {
        return false;
      }
    }

    /// <summary>
    /// A rooted relativePath is returned as is. Otherwise the result is rebuilt as root, then
    /// directory segments, then relative segments. Example: "C:\a\b" with "..\c" gives root "C:\",
    /// parts [a,b] and [..,c]; one ".." drops "b", giving "C:\a\c".
    /// </summary>
    public static string GetFilePath(string directoryPath, string relativePath) {
      TrimAll(ref directoryPath);
      TrimAll(ref relativePath);

      if (Path.IsPathRooted(relativePath))
        return relativePath;

      string pathsCommonPart = (directoryPath.Length > 0) ? Path.GetPathRoot(directoryPath) : string.Empty;

      directoryPath = directoryPath.TrimEnd(new char[] { Path.DirectorySeparatorChar });
      // Strips the root prefix. Math.Min keeps Remove in range when trimming shortened the path
      // below the root length, as "C:\" trimmed to "C:" with a root of length 3.
      directoryPath = directoryPath.Remove(0, Math.Min(pathsCommonPart.Length, directoryPath.Length)).TrimStart(new char[] { Path.DirectorySeparatorChar });
      relativePath = relativePath.Trim(new char[] { Path.DirectorySeparatorChar });

      char[] separators = new char[] { '\\', '/' };
      string[] directoryParts = directoryPath.Split(separators, StringSplitOptions.RemoveEmptyEntries);
      string[] relativeParts = relativePath.Split(separators, StringSplitOptions.RemoveEmptyEntries);
      // The root loses its trailing separator because each appended segment brings its own, so
      // "C:\" becomes "C:".
      pathsCommonPart = pathsCommonPart.TrimEnd(new char[] { Path.DirectorySeparatorChar });

      int directoryPartsCount = directoryParts.Length;
      // Only leading ".." segments are consumed, each dropping one directory segment. A leading
      // "." is skipped but ends the scan, so in ".\..\x" the ".." is kept. Extra ".." segments
      // push the count below zero, and the loop below then adds no directory parts.
      int firstNotTwoDotsInRelativeIndex = 0;
      foreach (string s in relativeParts) {
        if (s == ".") {
          ++firstNotTwoDotsInRelativeIndex;
          break;
        }
        else if (s == "..") {
          --directoryPartsCount;
          ++firstNotTwoDotsInRelativeIndex;
          continue;
        }
        else
          break;
      }

      for (int i = 0; i < directoryPartsCount; ++i)
        pathsCommonPart = pathsCommonPart + Path.DirectorySeparatorChar + directoryParts[i];
      for (int i = firstNotTwoDotsInRelativeIndex; i < relativeParts.Length; ++i)
        pathsCommonPart = pathsCommonPart + Path.DirectorySeparatorChar + relativeParts[i];

      return pathsCommonPart;
    }

    public static bool IsPathInDirectory(string filePath, string directory) {
      if (string.IsNullOrEmpty(filePath))
        return false;
      Uri iBase;
      Uri iRelative;
      // The directory is canonicalized with a trailing separator before both strings become Uris,
      // and Uri.IsBaseOf then decides containment.
      if (TryCreateRelatedUri(directory, filePath, out iBase, out iRelative))
        return iBase.IsBaseOf(iRelative);
      return false;
    }

    public static bool IsInTempDirectory(string path) {
      string tempFolder = Path.GetTempPath();
      path = PathHelper.GetCanonicalFilePath(path, true);
      tempFolder = PathHelper.GetCanonicalDirectoryPath(tempFolder, true);
      if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(tempFolder))
        return false;
      // Both sides are lowercased, and the temp folder ends with a separator, so a sibling such as
      // "...\Temp2\x" does not match "...\Temp\".
      return path.StartsWith(tempFolder);
    }
    public static bool IsEmptyDirectory(string directoryPath) {
      return FastDirectoryEnumerator.IsEmptyDirectory(directoryPath);
    }
    public static string GetCanonicalFilePath(string path) {
      return GetCanonicalPath(path, false, false);
    }
    public static string GetCanonicalFilePath(string path, bool toLowerCase) {
      return GetCanonicalPath(path, false, toLowerCase);
    }

    public static string GetCanonicalDirectoryPath(string path) {
      return GetCanonicalPath(path, true, false);
    }
    public static string GetCanonicalDirectoryPath(string path, bool toLowerCase) {
      return GetCanonicalPath(path, true, toLowerCase);
    }

    public static string TrimPath(string path) {
      if (path == null)
        return null;
      return path.Trim(new char[] { ' ', '\t', '\r', '\n' });
    }

    /// <summary>
    /// Leading segments are compared case-insensitively. Each unmatched directory segment becomes
    /// "..". Example: "C:\a\b" and "C:\a\c\f.txt" share two segments and give "..\c\f.txt". With no
    /// shared first segment, the trimmed file path is returned.
    /// </summary>
    public static string GetRelativePath(string directoryPath, string filePath) {
      TrimAll(ref directoryPath);
      TrimAll(ref filePath);

      if (filePath.Length > 2 && filePath.Substring(0, 2) == "\\\\") // do not change network path
        return filePath;

      directoryPath = directoryPath.Trim(new char[] { Path.DirectorySeparatorChar });
      filePath = filePath.Trim(new char[] { Path.DirectorySeparatorChar });

      string[] directoryParts = directoryPath.Split(new char[] { Path.DirectorySeparatorChar });
      string[] fileParts = filePath.Split(new char[] { Path.DirectorySeparatorChar });

      int partCount = 0;
      for (int i = 0, j = Math.Min(directoryParts.Length, fileParts.Length); i < j; ++i) {
        if (directoryParts[i].ToLower() != fileParts[i].ToLower())
          break;
        ++partCount;
      }
      if (partCount == 0)
        return filePath;

      string result = string.Empty;
      for (int i = partCount; i < directoryParts.Length; ++i) {
        if (i > partCount)
          result += Path.DirectorySeparatorChar;
        result += "..";
      }
      for (int i = partCount; i < fileParts.Length; ++i) {
        if (result.Length > 0)
          result += Path.DirectorySeparatorChar;
        result += fileParts[i];
      }
      return result;
    }

    /// <summary>
    /// Trailing separators are dropped first, so "C:\a\b\" gives "b". Input without a separator is
    /// returned trimmed, and null gives an empty string.
    /// </summary>
    public static string GetLastPart(string path) {
      if (path == null)
        return string.Empty;
      string result = TrimPath(path).TrimEnd(new char[] { Path.DirectorySeparatorChar });
      int index = result.LastIndexOf(Path.DirectorySeparatorChar);
      if (index >= 0)
        result = result.Substring(index + 1, result.Length - index - 1);
      return result;
    }

    /// <summary>
    /// An existing fileName resolves against the current directory. Otherwise each non-empty entry
    /// of the semicolon-separated list is tried in order, and the first hit is returned as
    /// combined, not normalized. null means no match.
    /// </summary>
    public static string GetFullPath(string fileName, string pathVariable) {
      if (File.Exists(fileName))
        return Path.GetFullPath(fileName);
      if (!string.IsNullOrEmpty(pathVariable)) {
        foreach (string path in pathVariable.Split(new char[] { ';' })) {
          string path2 = TrimPath(path);
          if (path2.Length > 0) {
            string fullName = Path.Combine(path2, fileName);
            if (File.Exists(fullName))
              return fullName;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Case is ignored, along with a leading ".\" and one trailing separator, so ".\Dir\" equals
    /// "dir". Null and empty compare equal.
    /// </summary>
    public static bool PathsAreEqual(string path1, string path2) {
      return GetComparablePath(path1) == GetComparablePath(path2);
    }

    /// <summary>
    /// Removes at most one trailing backslash.
    /// </summary>
    public static void SetCanonicalFolderPath(ref string folderPath) {
      if (string.IsNullOrEmpty(folderPath))
        return;
      if (folderPath[folderPath.Length - 1] == '\\')
        folderPath = folderPath.Substring(0, folderPath.Length - 1);
    }

    public static bool DirectoryExists(string path) {
      if (!Directory.Exists(path))
        return false;

      // The directory is opened through the native API; the using block disposes the handle. Only
      // when the handle is valid and attribute bit 0x400 is set is a "*.*" search tried. A failed
      // search, shown by handle -1, returns false; every other path past Directory.Exists returns
      // true.
      using (var handle =
        NativeMethods.CreateFile(path, 0x80000000u,
           7u, IntPtr.Zero, 3u,
           0x02200000u, IntPtr.Zero)) {
        if (!handle.IsInvalid) {
          Interop.NativeStructures.NativeFileTimes info;
          NativeMethods.GetFileInformationByHandle(handle, out info);

          if ((info.FileAttributes & 0x400u) != 0u) {
            Interop.NativeStructures.NativeFileInfoData d;
            IntPtr h = NativeMethods.FindFirstFile(Path.Combine(path, "*.*"), out d);
            if (h == new IntPtr(-1))
              return false;

            NativeMethods.FindClose(h);
          }
        }
      }
      return true;
    }

    private static string GetComparablePath(string path) {
      if (string.IsNullOrEmpty(path))
        path = string.Empty;
      else {
        path = TrimPath(path).ToLowerInvariant();
        if (path.IndexOf(".\\") == 0)
          path = path.Substring(2);
        if (path.Length > 0 && path[path.Length - 1] == Path.DirectorySeparatorChar)
          path = path.Substring(0, path.Length - 1);
      }
      return path;
    }
        
    /// <summary>
    /// Null becomes empty. A non-empty directory path gets one trailing separator if it lacks one,
    /// and an empty path stays empty, which callers such as IsInTempDirectory reject.
    /// </summary>
    private static string GetCanonicalPath(string path, bool isDirectory, bool toLowerCase) {
      if (path == null)
        return string.Empty;
      path = TrimPath(path);

      if (isDirectory && (path.Length > 0) && (path[path.Length - 1] != Path.DirectorySeparatorChar))
        path = path + Path.DirectorySeparatorChar;

      return toLowerCase ? path.ToLowerInvariant() : path;
    }

    private static bool TryCreateRelatedUri(string iBaseStr, string iRelativeStr, out Uri iBase, out Uri iRelative) {
      iBase = null;
      iRelative = null;

      if (string.IsNullOrEmpty(iBaseStr))
        return false;
      if (string.IsNullOrEmpty(iRelativeStr))
        return false;

      iRelativeStr = TrimPath(iRelativeStr);
      // A bare volume such as "C:" gets a separator so it parses as that volume's root.
      if (iRelativeStr.Length > 0 && iRelativeStr[iRelativeStr.Length - 1] == Path.VolumeSeparatorChar)
        iRelativeStr = iRelativeStr + Path.DirectorySeparatorChar;

      // A base containing a separator cannot contain a path without one, so false is returned
      // before parsing.
      if (iBaseStr.IndexOf(Path.DirectorySeparatorChar) >= 0 && iRelativeStr.IndexOf(Path.DirectorySeparatorChar) < 0)
        return false;

      try {
        iBaseStr = GetCanonicalDirectoryPath(iBaseStr);
        iBase = new Uri(iBaseStr);
        iRelative = new Uri(iRelativeStr);
        return true;
      } catch (UriFormatException) {
        iBase = null;
        iRelative = null;
      }

      return false;
    }

    /// <summary>
    /// Null becomes empty so callers can use Length and Split without null checks.
    /// </summary>
    private static void TrimAll(ref string s) {
      if (s == null)
        s = string.Empty;
      else
      s = TrimPath(s);          
    }
  }
}

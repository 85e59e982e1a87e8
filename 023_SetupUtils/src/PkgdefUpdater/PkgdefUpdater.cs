/*
 * Installs, removes and refreshes IDE extension files for the IDE kinds chosen by a type string.
 * PkgdefUpadate picks a rewriter by file extension, points paths at the install directory and
 * saves a copy into each matching extensions folder. PkgdefRemove deletes those folders, and Reset
 * asks each matching IDE to reload its extensions. GetIdeInfo turns the type string into zero or
 * more IdeInfo objects. A failure at one target is logged and the loop moves on to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SetupUtils.PkgdefUpdater
{
  internal class PkgdefUpdater
  {
    /// <summary>
    /// Does nothing when the path is empty or missing, when the extension is not recognized, or
    /// when no line changed. For example, with ideType VS2015 and productName P, C:\x\Pkg.pkgdef is
    /// saved as Pkg.pkgdef under InstallDir\Extensions, inside a fixed subfolder and then P.
    /// </summary>
    public void PkgdefUpadate(string filePath, string installDir, string productName, string ideType)
    {
      IntegrationFile file = null;
      if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
      {
        // The extension checks ignore case and run in this order, so the first match decides which
        // rewriter is used.
        if (IsManifestFile(filePath))
          file = new VsixManifestFile(filePath, installDir);
        else if (IsPkgDefFile(filePath))
          file = new PackageFile(filePath, installDir);
        else if (IsAddinFile(filePath))
          file = new AddinFile(filePath, installDir);
      }
      // UpdateContent must run before saving. Because of short-circuit evaluation, nothing is
      // saved when the file is null or unchanged.
      if (file != null && file.UpdateContent())
      {
        foreach (var savePath in GetSavePath(file, productName, ideType))
        {
          try
          {
            // Each target is written on its own, so a failed write is logged and the remaining
            // folders are still written.
            file.SaveContent(savePath);
          }
          catch (Exception ex)
          {
            SetupUtils.Log(ex);
          }
        }
      }
    }

    /// <summary>
    /// Deletes each resolved extensions folder recursively. With an empty productName,
    /// GetExtensionFolder yields nothing, so nothing is deleted.
    /// </summary>
    public void PkgdefRemove(string productName, string ideType)
    {
      foreach (var extensionsFolder in GetExtensionFolder(productName, ideType))
      {
        try
        {
          if (Directory.Exists(extensionsFolder))
            Directory.Delete(extensionsFolder, true);
        }
        catch (Exception ex)
        {
          SetupUtils.Log(ex);
        }
      }
    }

    /// <summary>
    /// An exception from one instance's ResetVsixLoading is logged so that the other instances are
    /// still reset.
    /// </summary>
    public void Reset(string ideType)
    {
      foreach (var info in GetIdeInfo(ideType))
      {
        try
        {
          info.ResetVsixLoading();
        }
        catch (Exception ex)
        {
          SetupUtils.Log(ex);
        }
      }
    }

    /// <summary>
    /// Yields IdeInfo objects lazily, comparing names without regard to case. An unknown or null
    /// string yields nothing. The fixed-version kinds yield one object whether or not that IDE is
    /// installed. SSMS21, SSMS22 and VS2017 onward yield one object per instance that the setup API
    /// finds, which can be none.
    /// </summary>
    private IEnumerable<IdeInfo> GetIdeInfo(string typeString)
    {
      if (string.Equals("SSMS2012", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new SSMS2012Info();
      if (string.Equals("SSMS2014", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new SSMS2014Info();
      if (string.Equals("SSMS2016", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new SSMS2016Info();
      if (string.Equals("SSMS2017", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new SSMS2017Info();
      if (string.Equals("SSMS2018", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new SSMS2018Info();
      if (string.Equals("SSMS19", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new SSMS19Info();
      if (string.Equals("SSMS20", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new SSMS20Info();
      if (string.Equals("SSMS21", typeString, StringComparison.OrdinalIgnoreCase))
        foreach (var inst in SSMS21.GetSsms21Instances())
          yield return new SSMS21Info(inst);
      if (string.Equals("SSMS22", typeString, StringComparison.OrdinalIgnoreCase))
        foreach (var inst in SSMS22.GetSsms22Instances())
          yield return new SSMS22Info(inst);
      if (string.Equals("VS2010", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new VS2010Info();
      if (string.Equals("VS2012", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new VS2012Info();
      if (string.Equals("VS2013", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new VS2013Info();
      if (string.Equals("VS2015", typeString, StringComparison.OrdinalIgnoreCase))
        yield return new VS2015Info();
      if (string.Equals("VS2017", typeString, StringComparison.OrdinalIgnoreCase))
        foreach (var inst in VS2017.GetVs2017Instances())
          yield return new VS2017Info(inst);
      if (string.Equals("VS2019", typeString, StringComparison.OrdinalIgnoreCase))
        foreach (var inst in VS2019.GetVs2019Instances())
          yield return new VS2019Info(inst);
      if (string.Equals("VS2022", typeString, StringComparison.OrdinalIgnoreCase))
        foreach (var inst in VS2022.GetVs2022Instances())
          yield return new VS2022Info(inst);
      if (string.Equals("VS2026", typeString, StringComparison.OrdinalIgnoreCase))
        foreach (var inst in VS2026.GetVs2026Instances())
          yield return new VS2026Info(inst);
    }

    /// <summary>
    /// Joins the source file's name onto each extensions folder. An empty file name yields no paths
    /// at all.
    /// </summary>
    private IEnumerable<string> GetSavePath(IntegrationFile file, string productName, string ideType)
    {
      var fileName = Path.GetFileName(file.FilePath);
      if (string.IsNullOrEmpty(fileName))
        return Enumerable.Empty<string>();

      return GetExtensionFolder(productName, ideType)
        .Select(path => Path.Combine(path, fileName));
    }

    /// <summary>
    /// Returns nothing for an empty productName. Folders that resolve to null or empty, such as
    /// those of an IDE whose install directory was not found, are filtered out.
    /// </summary>
    private IEnumerable<string> GetExtensionFolder(string productName, string ideType)
    {
      if (string.IsNullOrEmpty(productName))
        return Enumerable.Empty<string>();

      return GetIdeInfo(ideType)
        .Select(info =>
        {
          var extensionsFolder = info.GetExtensionsFolder();
          // VS2010 and SSMS2014 use their extensions folder as it is. Every other kind gets a
          // fixed subfolder followed by productName, so Extensions becomes
          // Extensions\<fixed>\productName.
          if (!string.IsNullOrEmpty(extensionsFolder) && info.Type != IdeType.VS2010 && info.Type != IdeType.SSMS2014)
            extensionsFolder = Path.Combine(extensionsFolder, "Devart", productName);
          return extensionsFolder;
        }).Where(path => !string.IsNullOrEmpty(path));
    }

    private bool IsManifestFile(string filePath)
    {
      return string.Equals(Path.GetExtension(filePath), ".vsixmanifest", StringComparison.OrdinalIgnoreCase);
    }

    private bool IsPkgDefFile(string filePath)
    {
      return string.Equals(Path.GetExtension(filePath), ".pkgdef", StringComparison.OrdinalIgnoreCase);
    }

    private bool IsAddinFile(string filePath)
    {
      return string.Equals(Path.GetExtension(filePath), ".addin", StringComparison.OrdinalIgnoreCase);
    }
  }
}

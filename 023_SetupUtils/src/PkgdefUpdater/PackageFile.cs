/*
 * Points pkgdef CodeBase entries at the install directory.
 */
using System;

namespace SetupUtils.PkgdefUpdater; 

internal class PackageFile : IntegrationFile {
	public PackageFile(string filePath, string installDir) : base(filePath, installDir) { }

	protected override bool UpdateLine(ref string line) {
		// With InstallDir C:\App, "CodeBase"="Pkg.dll" becomes "CodeBase"="C:\App\Pkg.dll".
		if (line.IndexOf("\"CodeBase\"") != -1) {
			line = line.Replace("\"CodeBase\"=\"", "\"CodeBase\"=\"" + InstallDir + "\\");
			return true;
		}
		return false;
	}
}

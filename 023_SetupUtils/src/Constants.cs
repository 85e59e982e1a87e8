/*
 * Shared names used to locate IDE installations: file extensions, process names, edition labels,
 * registry key templates and entry names. Each registry template has a {0} slot inside the ssms_
 * or VisualStudio key segment. The edition labels are spelled the same as the IdeType members, so
 * a label can be compared with an enum member's name.
 */
namespace SetupUtils {
	static class Constants {
		public const string PkgDefExt = ".pkgdef";
		public const string VsixManifestExt = ".vsixmanifest";
		public const string AddinExt = ".addin";

		public const string Ssms = "ssms";
		public const string Devenv = "devenv";

		public const string Ssms2012 = "SSMS2012";
		public const string Ssms2014 = "SSMS2014";
		public const string Ssms2016 = "SSMS2016";
		public const string Ssms2017 = "SSMS2017";
		public const string Ssms2018 = "SSMS2018";
		public const string Ssms19 = "SSMS19";
		public const string Ssms20 = "SSMS20";
		public const string Ssms21 = "SSMS21";
		public const string Ssms22 = "SSMS22";

		public const string Vs2010 = "VS2010";
		public const string Vs2012 = "VS2012";
		public const string Vs2013 = "VS2013";
		public const string Vs2015 = "VS2015";
		public const string Vs2017 = "VS2017";
		public const string Vs2019 = "VS2019";
		public const string Vs2022 = "VS2022";
		public const string Vs2026 = "VS2026";

		public const string VSRegistry = @"Software\Microsoft\VisualStudio\{0}\";
		public const string SSMSRegistry = @"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\";
		public const string SSMS2016Registry = @"Software\Microsoft\AppEnv\14.0\Apps\ssms_{0}\";
		/// <summary>
		/// The SSMS2018, SSMS19 and SSMS20 templates are the same 15.0 AppEnv path; only the
		/// constant name differs.
		/// </summary>
		public const string SSMS2018Registry = @"Software\Microsoft\AppEnv\15.0\Apps\ssms_{0}\";
		public const string SSMS19Registry = @"Software\Microsoft\AppEnv\15.0\Apps\ssms_{0}\";
		public const string SSMS20Registry = @"Software\Microsoft\AppEnv\15.0\Apps\ssms_{0}\";

		/// <summary>
		/// SSMS records its location under StubExePath rather than InstallDir.
		/// </summary>
		public const string VsInstallDir = "InstallDir";
		public const string SsmsInstallDir = "StubExePath";
	}
}

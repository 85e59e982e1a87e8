/*
 * Tests the setup helpers that install and remove IDE extension files, code snippets and stored
 * connections, using the registry and a temporary folder. RegisterIde writes an InstallDir value
 * under LocalMachine's 32-bit view and returns that IDE's Extensions directory, which is where the
 * helpers write their output. WriteFile makes the input files. Each test gets a fresh folder from
 * the constructor, and Dispose removes every key any test may write, then the folder.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;
using Setup = SetupUtils.SetupUtils;

namespace SytaTor.Tests.SetupUtils
{
    /// <summary>
    /// Works on Mono's registry (files under ~/.mono/registry and /etc/mono/registry) and a temporary
    /// folder; each test deletes the keys it wrote.
    /// </summary>
    public class SetupUtilsTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps each run's folder apart, and since xUnit creates one instance per test,
        /// every test gets its own folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "setuputils-" + Guid.NewGuid().ToString("N"));

        public SetupUtilsTests() => Directory.CreateDirectory(root);

        public void Dispose()
        {
            // Registry32 matches the view that RegisterIde writes to.
            using (var lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                // The false argument makes deleting a key that this test never wrote a no-op
                // instead of an error.
                lm.DeleteSubKeyTree(@"Software\Microsoft\VisualStudio\14.0", false);
                lm.DeleteSubKeyTree(@"Software\Microsoft\VisualStudio\10.0", false);
            }
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\SetupUtilsTests", false);
            // The connections test expects this key to survive, so it is removed here.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Devart\sytaTor Common Settings\Connections\SQL Server", false);
            Directory.Delete(root, true);
        }

        private string RegisterIde(string version)
        {
            // Nothing creates this folder beforehand; the helpers under test make the Extensions
            // folder they write to.
            var ideDir = Path.Combine(root, "ide" + version, "Common7", "IDE");
            using (var lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var key = lm.CreateSubKey(@"Software\Microsoft\VisualStudio\" + version))
                key.SetValue("InstallDir", ideDir);
            return Path.Combine(ideDir, "Extensions");
        }

        private string WriteFile(string name, params string[] lines)
        {
            var path = Path.Combine(root, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void PkgdefAndManifestAreRewrittenIntoTheProductFolder_RemoveDeletesIt()
        {
            var extensions = RegisterIde("14.0");
            // Only the CodeBase value is a relative path; the $RootKey$ line must come through
            // untouched.
            var pkgdef = WriteFile("Product.pkgdef", "[$RootKey$\\Packages\\{guid}]", "\"CodeBase\"=\"Product.dll\"");
            var manifest = WriteFile("extension.vsixmanifest",
                "<Asset Type=\"Microsoft.VisualStudio.MefComponent\" Path=\"Product.dll\" />",
                "<Icon>icon.png</Icon>", "<PreviewImage>preview.png</PreviewImage>", "<MefComponent>Mef.dll</MefComponent>",
                "<DisplayName>Product</DisplayName>");

            // The IDE argument is matched regardless of case: "vs2015" and "VS2015" both target
            // the key registered as 14.0.
            Setup.PkgdefUpadate(pkgdef, @"C:\P", "Product", "vs2015");
            Setup.PkgdefUpadate(manifest, @"C:\P", "Product", "VS2015");

            // Files for this IDE go into a nested folder under Extensions that ends in the product
            // name.
            var folder = Path.Combine(extensions, "Devart", "Product");
            Assert.Equal(new[] { "[$RootKey$\\Packages\\{guid}]", "\"CodeBase\"=\"C:\\P\\Product.dll\"" },
                File.ReadAllLines(Path.Combine(folder, "Product.pkgdef")));
            // The Path, Icon, PreviewImage and MefComponent values get the install folder as a
            // prefix, while DisplayName stays as it is.
            Assert.Equal(new[]
            {
                "<Asset Type=\"Microsoft.VisualStudio.MefComponent\" Path=\"C:\\P\\Product.dll\" />",
                "<Icon>C:\\P\\icon.png</Icon>", "<PreviewImage>C:\\P\\preview.png</PreviewImage>",
                "<MefComponent>C:\\P\\Mef.dll</MefComponent>", "<DisplayName>Product</DisplayName>"
            }, File.ReadAllLines(Path.Combine(folder, "extension.vsixmanifest")));
            // Installing also leaves a marker file in the Extensions folder.
            Assert.True(File.Exists(Path.Combine(extensions, "extensions.configurationchanged")));

            // Removal takes only the product name and IDE, and deletes the product folder but
            // keeps Extensions.
            Setup.PkgdefRemove("Product", "VS2015");
            Assert.False(Directory.Exists(folder));
            Assert.True(Directory.Exists(extensions));
        }

        [Fact]
        public void AddinGoesStraightIntoVS2010Extensions_FileWithNothingToRewriteIsNotCopied()
        {
            var extensions = RegisterIde("10.0");
            // The whole %ROOTDIR% build path before the file name is replaced by the install
            // folder, as the assertion below shows.
            var addin = WriteFile("Product.addin", "<Assembly>%ROOTDIR%\\SytaTor\\bin\\Debug\\Product.dll</Assembly>", "<Name>Product</Name>");
            var plain = WriteFile("Plain.addin", "<Name>Plain</Name>");

            // For this IDE the file goes straight into Extensions, with no product subfolder.
            Setup.PkgdefUpadate(addin, @"C:\P", "Product", "VS2010");
            Setup.PkgdefUpadate(plain, @"C:\P", "Product", "VS2010");

            Assert.Equal(new[] { "<Assembly>C:\\P\\Product.dll</Assembly>", "<Name>Product</Name>" },
                File.ReadAllLines(Path.Combine(extensions, "Product.addin")));
            // A file with no line to rewrite is not copied at all.
            Assert.False(File.Exists(Path.Combine(extensions, "Plain.addin")));
        }

        [Fact]
        public void RemoveSnippetsDeletesTheFolderNamedInTheKey_TheKeyAndTheInstallFolder()
        {
            var snippets = Directory.CreateDirectory(Path.Combine(root, "snippets")).FullName;
            var installed = Directory.CreateDirectory(Path.Combine(root, "common", "Snippets")).FullName;
            File.WriteAllText(Path.Combine(snippets, "a.snippet"), "x");
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\SetupUtilsTests\CodeSnippets\Oracle"))
                key.SetValue("DirectoryPath", snippets);
            // A second provider's key, which must survive; Dispose is called at once because only
            // the key's existence matters.
            Registry.CurrentUser.CreateSubKey(@"Software\SetupUtilsTests\CodeSnippets\MySQL").Dispose();

            // "Ora" selects the Oracle key and not MySQL. The folder named by its DirectoryPath
            // value is deleted along with the key and the install folder.
            Setup.RemoveSnippets("Ora", @"Software\SetupUtilsTests", installed);

            Assert.False(Directory.Exists(snippets));
            Assert.False(Directory.Exists(installed));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\SetupUtilsTests\CodeSnippets\Oracle"));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(@"Software\SetupUtilsTests\CodeSnippets\MySQL"));
        }

        [Fact]
        public void RemoveConnectionsDeletesTheProvidersKeys_VersionControlAndVcXml()
        {
            const string settings = @"Software\Devart\sytaTor Common Settings\";
            foreach (var path in new[] { @"Connections\Oracle\c1", @"Categories\Oracle", @"Version Control", @"Connections\SQL Server" })
                Registry.CurrentUser.CreateSubKey(settings + path).Dispose();
            var vcXml = WriteFile("vc.xml", "<vc/>");

            // Removes the provider's connections and categories, the Version Control key and
            // vc.xml in the given folder, while another provider's connections stay.
            Setup.RemoveConnections("Ora", root);

            Assert.Null(Registry.CurrentUser.OpenSubKey(settings + @"Connections\Oracle"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(settings + @"Categories\Oracle"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(settings + @"Version Control"));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(settings + @"Connections\SQL Server"));
            Assert.False(File.Exists(vcXml));
        }
    }
}

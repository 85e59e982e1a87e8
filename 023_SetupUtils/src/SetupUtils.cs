/*
 * Static entry points for an installer: they report install and uninstall events to an analytics
 * service, test whether a given program is running with given files loaded, put a symbolic link
 * beside the uninstaller, update or remove pkgdef registrations, and delete per-user settings from
 * the registry and from disk. Other members send mail on a separate thread, and they find, test
 * for or launch Visual Studio and SQL Server Management Studio builds, using registry values or
 * setup-instance lists. String parameters are marshalled as ANSI strings. Most methods catch and
 * log their own exceptions and do not throw. Initialize adds a handler that loads missing
 * dependency assemblies from this assembly's own folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Devart.SytaTor.Analytics;
using SetupUtils.Mail;
using Microsoft.VisualStudio.Setup.Configuration;
using Microsoft.Win32;

namespace SetupUtils
{
    /// <summary>
    /// Holds only static members and no fields, so calls share no state and may come in any order.
    /// </summary>
    public class SetupUtils
    {
        #region Install events

        /// <summary>
        /// Logs the event, then passes its four strings unchanged to TrackInstallEvent under the
        /// event name "ApplicationInstalled".
        /// </summary>
        public static void ApplicationInstalled(
            [MarshalAs(UnmanagedType.LPStr)] string provider,
            [MarshalAs(UnmanagedType.LPStr)] string product,
            [MarshalAs(UnmanagedType.LPStr)] string edition,
            [MarshalAs(UnmanagedType.LPStr)] string version)
        {
            Log("ApplicationInstalled");
            TrackInstallEvent("ApplicationInstalled", provider, product, edition, version);
        }

        /// <summary>
        /// Same as ApplicationInstalled, but under the event name "ApplicationUninstalled".
        /// </summary>
        public static void ApplicationUninstalled(
            [MarshalAs(UnmanagedType.LPStr)] string provider,
            [MarshalAs(UnmanagedType.LPStr)] string product,
            [MarshalAs(UnmanagedType.LPStr)] string edition,
            [MarshalAs(UnmanagedType.LPStr)] string version)
        {
            Log("ApplicationUninstalled");
            TrackInstallEvent("ApplicationUninstalled", provider, product, edition, version);
        }

        /// <summary>
        /// Makes a new AnalyticsService on every call, so no service is kept or reused between
        /// install and uninstall events.
        /// </summary>
        static void TrackInstallEvent(string installEvent, string provider, string product, string edition, string version)
        {
            Log("TrackInstallEvent");
            var analyticsService = new AnalyticsService();
            // Load runs on the fresh service before Track; null is the argument given to it.
            analyticsService.Load(null);
            // Sends the event name with an anonymous object whose Provider, Product, Edition and
            // Version properties carry the caller's strings as given.
            analyticsService.Track(installEvent, new
            {
                Provider = provider,
                Product = product,
                Edition = edition,
                Version = version
            });
        }

        #endregion

        #region Application process checking

        /// <summary>
        /// Checks whether producs is running now.
        /// </summary>
        /// <remarks>
        /// Check is failed if any of provided algorithm parts (process, process start directory or 
        /// assemblies) is not corresponds to opened applications.
        /// </remarks>
        public static bool CheckProcess(
            [MarshalAs(UnmanagedType.LPStr)] string processName,
            [MarshalAs(UnmanagedType.LPStr)] string workingDirectory,
            [MarshalAs(UnmanagedType.LPStr)] string assemblies)
        {
            // Here false means a matching program is running and the check has failed, and true
            // means it passed.
            Log("CheckProcess Start with: processName: " + processName + "; workingDirectory: " + workingDirectory + "; assemblies: " + assemblies);
            try
            {
                // Formally success if there is no process to check.
                if (string.IsNullOrEmpty(processName))
                    return true;

                // Walks every running process and returns false at the first one that matches both
                // the name and the file test.
                foreach (var process in System.Diagnostics.Process.GetProcesses())
                {
                    // The && short-circuits, so the costlier module scan runs only for processes
                    // whose name already matches. For example, processName "devenv.exe" with empty
                    // assemblies returns false as soon as any devenv process is seen.
                    if (IsSameProcess(process, processName) && CheckAssemblies(process, workingDirectory, assemblies))
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, for example while listing processes, is logged and the method falls
                // through to true, the same as finding no match.
                Log(ex);
            }            
            return true;
        }

        /// <summary>
        /// ProcessName has no extension, so both "devenv" and "devenv.exe" match a process named
        /// devenv. The comparison ignores case, so "DEVENV.EXE" matches too.
        /// </summary>
        static bool IsSameProcess(System.Diagnostics.Process process, string processName)
        {
            var comparison = StringComparison.OrdinalIgnoreCase;
            return string.Equals(process.ProcessName, processName, comparison) ||
                   string.Equals(process.ProcessName + ".exe", processName, comparison);
        }

        /// <summary>
        /// Returns true when at least one listed file exists on disk and is also loaded as a module
        /// of the process. If the module list cannot be read, the catch returns true, so the name
        /// match alone decides.
        /// </summary>
        static bool CheckAssemblies(System.Diagnostics.Process process, string workingDirectory, string assemblies)
        {
            // Guess success if working directory assemblies is not supposed to be checked.
            if (string.IsNullOrEmpty(assemblies))
                return true;

            try
            {
                // Not clearing directory supposed for the case when an assembly is 
                // specified with a full path.
                if (workingDirectory == null || !Directory.Exists(workingDirectory))
                    workingDirectory = string.Empty;

                var result = false;
                // Entries are not trimmed, so "a.dll, b.dll" yields " b.dll" with its leading
                // space. That entry then fails the File.Exists test unless such a file really
                // exists.
                foreach (var assemblyName in assemblies.Split(',')) // ';' doesn't help to escape '|' in inno setup
                {
                    var assemblyPath = Path.Combine(workingDirectory, assemblyName);
                    // A listed file missing from disk is skipped. If every file is missing, result
                    // stays false and the process does not count as a match.
                    if (!File.Exists(assemblyPath))
                        continue;

                    foreach (System.Diagnostics.ProcessModule module in process.Modules)
                    {
                        // The match must be exact, ordinal and case-sensitive on the full path, so
                        // a module path that differs only in letter case or in how the path is
                        // written does not match.
                        if (string.Compare(module.FileName, assemblyPath, StringComparison.Ordinal) != 0)
                            continue;

                        // The break leaves only the module loop. The outer loop keeps checking the
                        // other files, but result can no longer go back to false.
                        result = true;
                        break;
                    }
                }

                return result;
            }
            catch
            {
            }

            return true;
        }

        #endregion

        #region Uninstall procedures

        /// <summary>
        /// Win32 CreateSymbolicLinkW. Its return is a one-byte BOOLEAN, which is why it is
        /// marshalled as I1. A flags value of 0 creates a link to a file, not to a directory.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CreateSymbolicLink(string lpSymlinkFileName, string lpTargetFileName, int dwFlags);

        /// <summary>
        /// Creates symbolic link in the directory two levels above the uninstall file and references it to the file in installation directory.
        /// </summary>
        /// <param name="uninstallFilePath">Path of the uninstall file to create 
        /// </param>
        /// <param name="sourceFileName">File name of the executable to be replaced by file symbolic link. </param>
        /// <param name="installationDirectoryPath">Path where all programm files are installed.</param>
        /// <param name="targetFileName">Program executable file that must be realy launched by uninstaller.</param>
        public static void RestoreUninstalledWithSymbolicLink(
            [MarshalAs(UnmanagedType.LPStr)] string uninstallFilePath,
            [MarshalAs(UnmanagedType.LPStr)] string sourceFileName,
            [MarshalAs(UnmanagedType.LPStr)] string installationDirectoryPath,
            [MarshalAs(UnmanagedType.LPStr)] string targetFileName)
        {
            // These argument checks throw straight to the caller. Unlike most methods here, this
            // one has no catch.
            if (string.IsNullOrEmpty(uninstallFilePath))
                throw new ArgumentException("'uninstallFilePath' is not specified.");
            // The file name must equal "unins000.exe" exactly, case included. Any other
            // uninstaller name is rejected.
            if (Path.GetFileName(uninstallFilePath) != "unins000.exe")
                throw new ArgumentException("Incorrect uninstall file path: '" + uninstallFilePath + "'. It must be InnoSetup executable.");
            if (string.IsNullOrEmpty(sourceFileName))
                throw new ArgumentException("'sourceFileName' is not specified.");
            if (string.IsNullOrEmpty(installationDirectoryPath))
                throw new ArgumentException("'installationDirectoryPath' is not specified.");
            if (string.IsNullOrEmpty(targetFileName))
                throw new ArgumentException("'targetFileName' is not specified.");

            var uninstallDirectoryPath = Path.GetDirectoryName(Path.GetDirectoryName(uninstallFilePath));
            if (!Directory.Exists(uninstallDirectoryPath))
                Directory.CreateDirectory(uninstallDirectoryPath);

            // The link takes sourceFileName inside that parent folder and points at targetFileName
            // inside the installation directory.
            var linkFilePath = Path.Combine(uninstallDirectoryPath, sourceFileName);
            var targetFilePath = Path.Combine(installationDirectoryPath, targetFileName);

            // An existing file at the link path stops the method before anything is created, so no
            // file is overwritten.
            if (File.Exists(linkFilePath))
                throw new InvalidOperationException("File '" + linkFilePath + "' exists and it cannot be replaced with symbolic link.");
            
            // The target must already exist, so the link is never made to point at a missing file.
            if (!File.Exists(targetFilePath))
                throw new InvalidOperationException("File " + targetFilePath + " does not exist and it cannot be referenced by symbolic link.");

            // The link itself is the only change made on disk, apart from the parent folder
            // possibly created above.
            CreateSymbolicLink(linkFilePath, targetFilePath, 0);
        }

        #endregion

        #region Pkgdef change (Visual Studio Extensions)

        /// <summary>
        /// Update registered assembly information in registry.
        /// </summary>
        /// <param name="filePath">Path to pkgdef file</param>
        /// <param name="installDir">installation directory for path updates</param>        
        /// <param name="productName">Product name to determine package guid from pkgDef file</param>
        /// <param name="ideType">'VisualStudio' or 'SqlServerManagementStudio'</param>
        public static void PkgdefUpadate(
            [MarshalAs(UnmanagedType.LPStr)] string filePath,
            [MarshalAs(UnmanagedType.LPStr)] string installDir,
            [MarshalAs(UnmanagedType.LPStr)] string productName,
            [MarshalAs(UnmanagedType.LPStr)] string ideType)
        {
            Log("PkgdefUpadate Start with: filePath: " + filePath + ", installDir: " + installDir + ", productName: " + productName + ", ideType: " + ideType);
            // A new updater is made for each call, and Reset is then called on that same instance.
            var updater = new global::SetupUtils.PkgdefUpdater.PkgdefUpdater();
            try
            {
                // Exceptions are logged and not rethrown, so the installer goes on whether or not
                // the update worked.
                updater.PkgdefUpadate(filePath, installDir, productName, ideType);
            }
            catch (Exception ex)
            {
                Log(ex);
            }
            finally
            {
                // Reset runs in the finally block with the same ideType on both success and
                // failure.
                updater.Reset(ideType);
            }
        }

        public static void PkgdefRemove(
            [MarshalAs(UnmanagedType.LPStr)] string productName,
            [MarshalAs(UnmanagedType.LPStr)] string ideType)
        {
            Log("PkgdefRemove Start with: productName: " + productName + ", ideType: " + ideType);
            // Same pattern as PkgdefUpadate: a new updater, errors only logged, Reset always
            // called.
            var updater = new global::SetupUtils.PkgdefUpdater.PkgdefUpdater();
            try
            {
                updater.PkgdefRemove(productName, ideType);
            }
            catch (Exception ex)
            {
                Log(ex);
            }
            finally
            {
                updater.Reset(ideType);
            }
        }
        #endregion

        #region Settings cleanup for Visual Studio Extensions (prefix my, ms, ora, pg)

        /// <summary>
        /// Remove Code Snippets
        /// </summary>
        /// <param name="productPrefix">
        /// Possible product prefixes: "My" (MySQL); "Pg" (PostgreSQL) "Ora" (Oracle); "MS" (SQL Server)
        /// </param>
        /// <param name="productKey">product key part of path for sytaTor VSE (from registry)</param>
        /// <param name="snippetsInstallDir">CommonAppData directory part of path to remove (typically for Visual Studio)</param>
        public static void RemoveSnippets(
            [MarshalAs(UnmanagedType.LPStr)] string productPrefix,
            [MarshalAs(UnmanagedType.LPStr)] string productKey,
            [MarshalAs(UnmanagedType.LPStr)] string snippetsInstallDir)
        {
            // Builds the per-user key for one provider's snippets. For example, productKey
            // "Software\Tool" with prefix "Ora" gives "Software\Tool\CodeSnippets\Oracle".
            var subKeyPath = productKey + "\\CodeSnippets" + GetSnippetFolderKey(productPrefix);

            // 32 bit
            try
            {
                // The same removal runs against the 32-bit and then the 64-bit view of
                // HKEY_CURRENT_USER. Each view has its own try, so a failure in one does not skip
                // the other.
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
                {
                    using (var subKey = baseKey.OpenSubKey(subKeyPath))
                    {
                        if (subKey != null)
                        {
                            // The snippet folder's location is known only from the DirectoryPath
                            // value, so the folder is deleted before its key is removed.
                            var directoryPath = subKey.GetValue("DirectoryPath") as string;
                            if (!string.IsNullOrEmpty(directoryPath) && Directory.Exists(directoryPath))
                                Directory.Delete(directoryPath, true);
                        }
                    }

                    // With false as the second argument, DeleteSubKeyTree does nothing when the
                    // key is missing instead of throwing.
                    baseKey.DeleteSubKeyTree(subKeyPath, false);
                }
            }
            catch (Exception ex)
            {
                Log("RemoveSnippets Error: " + ex.Message);
            }

            // 64 bit
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
                {
                    using (var subKey = baseKey.OpenSubKey(subKeyPath))
                    {
                        if (subKey != null)
                        {
                            var directoryPath = subKey.GetValue("DirectoryPath") as string;
                            if (!string.IsNullOrEmpty(directoryPath) && Directory.Exists(directoryPath))
                                Directory.Delete(directoryPath, true);
                        }
                    }

                    baseKey.DeleteSubKeyTree(subKeyPath, false);
                }
            }
            catch (Exception ex)
            {
                Log("RemoveSnippets Error: " + ex.Message);
            }

            // Snippets in install dir
            try
            {
                // Directory.Exists returns false for null or empty input, so an unset install
                // folder is silently skipped.
                if (Directory.Exists(snippetsInstallDir))
                    Directory.Delete(snippetsInstallDir, true);
            }
            catch (Exception ex)
            {
                Log("RemoveSnippets Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Remove connections registry settings for VSE
        /// </summary>
        /// <param name="productPrefix">
        /// Possible product prefixes: "My" (MySQL); "Pg" (PostgreSQL) "Ora" (Oracle); "MS" (SQL Server)
        /// </param>
        /// <param name="userAppDataFolder">sytaTor VSE UserAppData directory</param>
        public static void RemoveConnections(
            [MarshalAs(UnmanagedType.LPStr)] string productPrefix,
            [MarshalAs(UnmanagedType.LPStr)] string userAppDataFolder)
        {
            // Connections
            try
            {
                var subKeyPath = @"Software\Devart\sytaTor Common Settings\Connections";
                // Appends the provider name. It differs from the snippet folder names only for
                // "MS", which gives "\SQL Server" with a space.
                subKeyPath += GetProviderFullName(productPrefix);
                Registry.CurrentUser.DeleteSubKeyTree(subKeyPath, false);
            }
            catch (Exception ex)
            {
                Log("RemoveConnections Error: " + ex.Message);
            }

            // Categories
            try
            {
                var subKeyPath = @"Software\Devart\sytaTor Common Settings\Categories";
                subKeyPath += GetProviderFullName(productPrefix);
                Registry.CurrentUser.DeleteSubKeyTree(subKeyPath, false);
            }
            catch (Exception ex)
            {
                Log("RemoveConnections Error: " + ex.Message);
            }

            // VersionControl
            try
            {
                // The Version Control key is removed whatever productPrefix is given.
                var subKeyPath = @"Software\Devart\sytaTor Common Settings\Version Control";
                Registry.CurrentUser.DeleteSubKeyTree(subKeyPath, false);
            }
            catch (Exception ex)
            {
                Log("RemoveConnections Error: " + ex.Message);
            }

            // vc.xml in application data
            try
            {
                // VersionControl
                var filePath = Path.Combine(userAppDataFolder, @"vc.xml");
                // A null userAppDataFolder makes Path.Combine throw. This step's catch logs that,
                // and the registry removals above have already run.
                if (File.Exists(filePath)) File.Delete(filePath);
            }
            catch (Exception ex)
            {
                Log("RemoveConnections Error: " + ex.Message);
            }
        }

        public static void RemoveOptions(
            [MarshalAs(UnmanagedType.LPStr)] string productKey)
        {
            try
            {
                // As on Windows: Mono's registry would take "" for the hive itself.
                if (productKey == "")
                {
                    throw new ArgumentException("Cannot delete a registry hive's subtree.");
                }
                // Deletes the whole product key tree under HKEY_CURRENT_USER, including the
                // Options subkeys that RemoveFormatProfiles and RemoveCodeAnalysisProfiles target.
                // If this runs first, those methods find nothing left in the registry. A null key
                // throws and is logged.
                Registry.CurrentUser.DeleteSubKeyTree(productKey, false);
            }
            catch (Exception ex)
            {
                Log("RemoveOptions Error: " + ex.Message);
            }
        }

        public static void RemoveFormatProfiles(
            [MarshalAs(UnmanagedType.LPStr)] string productKey,
            [MarshalAs(UnmanagedType.LPStr)] string userAppDataFolder)
        {
            try
            {
                // Remove "FormatProfiles" folder
                var formatProfilesPath = Path.Combine(userAppDataFolder, "FormatProfiles");
                // The folder and the registry key share one try, so a failure deleting the folder
                // also skips the registry deletion below.
                if (Directory.Exists(formatProfilesPath)) Directory.Delete(formatProfilesPath, true);

                // For example, productKey "Software\Tool" gives
                // "Software\Tool\Options\FormatProfiles".
                var subKeyPath = productKey + "\\" + "Options" + "\\" + "FormatProfiles";
                Registry.CurrentUser.DeleteSubKeyTree(subKeyPath, false);
            }
            catch (Exception ex)
            {
                Log("RemoveFormatProfiles Error: " + ex.Message);
            }
        }

        public static void RemoveCodeAnalysisProfiles(
            [MarshalAs(UnmanagedType.LPStr)] string productKey,
            [MarshalAs(UnmanagedType.LPStr)] string userAppDataFolder)
        {
            try
            {
                // Remove "CodeAnalysisProfiles" folder
                var codeAnalysisProfilesPath = Path.Combine(userAppDataFolder, "CodeAnalysisProfiles");
                // As in RemoveFormatProfiles, a failure deleting the folder here skips the
                // registry step.
                if (Directory.Exists(codeAnalysisProfilesPath)) Directory.Delete(codeAnalysisProfilesPath, true);

                var subKeyPath = productKey + "\\" + "Options" + "\\" + "CodeAnalysisProfiles";
                Registry.CurrentUser.DeleteSubKeyTree(subKeyPath, false);
            }
            catch (Exception ex)
            {
                Log("RemoveCodeAnalysisProfiles Error: " + ex.Message);
            }
        }

        public static void RemoveUserData(
            [MarshalAs(UnmanagedType.LPStr)] string userDocumentsFolder)
        {
            // Remove whole  user documents folder
            try
            {
                // Deletes the whole folder tree recursively, with no filter on what it contains.
                if (Directory.Exists(userDocumentsFolder)) Directory.Delete(userDocumentsFolder, true);
            }
            catch (Exception ex)
            {
                Log("RemoveUserData Error: " + ex.Message);
            }
        }

        public static void RemoveConfigs(
            [MarshalAs(UnmanagedType.LPStr)] string userAppDataFolder)
        {
            // Remove configs
            var configDirs = new[] { @"FormatProfiles", @"CodeAnalysisProfiles", @"Repositories" };
            // Returns before anything else when the folder is missing, or when the argument is
            // null or empty.
            if (!Directory.Exists(userAppDataFolder)) return;

            try
            {
                foreach (var dir in Directory.GetDirectories(userAppDataFolder))
                {
                    // Contains uses the default string equality, so only subfolders named exactly
                    // FormatProfiles, CodeAnalysisProfiles or Repositories, case included, are
                    // kept. Every other subfolder is deleted.
                    if (configDirs.Contains(Path.GetFileName(dir))) continue;
                    // An exception on one folder ends this loop, leaving the folders after it. The
                    // file loop below still runs, since it has its own try.
                    Directory.Delete(dir, true);
                }
            }
            catch (Exception ex)
            {
                Log("RemoveConfigs Error: " + ex.Message);
            }

            try
            {
                foreach (var file in Directory.GetFiles(userAppDataFolder))
                {
                    // Deletes only files directly inside the folder. Files in the kept subfolders
                    // are untouched.
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                Log("RemoveConfigs Error: " + ex.Message);
            }
        }

        public static void RemoveVersionControlConfigs(
            [MarshalAs(UnmanagedType.LPStr)] string userCommonAppDataFolder)
        {
            if (!Directory.Exists(userCommonAppDataFolder)) 
                return;

            try
            {
                // Clears the read-only flag on every file in the tree first, because a recursive
                // Directory.Delete throws on read-only files.
                foreach (var file in Directory.EnumerateFiles(userCommonAppDataFolder, "*", SearchOption.AllDirectories))
                {
                    var attributes = File.GetAttributes(file);
                    if (attributes.HasFlag(FileAttributes.ReadOnly))
                    {
                        attributes &= ~FileAttributes.ReadOnly;
                        File.SetAttributes(file, attributes);
                        Log($"Removed read-only attribute from: {file}");
                    }
                }

                var vcXmlConfigFilePath = Path.Combine(userCommonAppDataFolder, "vc.xml");
                if (File.Exists(vcXmlConfigFilePath)) 
                    File.Delete(vcXmlConfigFilePath);

                var sourceControlDir = Path.Combine(userCommonAppDataFolder, "SourceControl");
                if (Directory.Exists(sourceControlDir)) 
                    Directory.Delete(sourceControlDir, true);

                var repositoriesDir = Path.Combine(userCommonAppDataFolder, "Repositories");
                if (Directory.Exists(repositoriesDir)) 
                    Directory.Delete(repositoriesDir, true);

                // The non-recursive Delete removes the root folder only when nothing is left after
                // the deletions above. For example, a folder holding only vc.xml and Repositories
                // ends up empty and is removed.
                if (!Directory.EnumerateFileSystemEntries(userCommonAppDataFolder).Any())
                    Directory.Delete(userCommonAppDataFolder);
            }
            catch (Exception ex)
            {
                Log("RemoveVersionControlConfigs Error: " + ex.Message);
            }
        }

        #endregion

        #region Support methods for VSE
        /// <summary>
        /// The comparison is exact and case-sensitive. Any value other than "My", "Ora" or "MS",
        /// including "Pg", "my" or null, maps to "\PostgreSql".
        /// </summary>
        private static string GetSnippetFolderKey(string productPrefix)
        {
            if (productPrefix == "My")
                return "\\MySQL";
            if (productPrefix == "Ora")
                return "\\Oracle";
            if (productPrefix == "MS")
                return "\\SqlServer";

            return "\\PostgreSql";
        }

        /// <summary>
        /// Same mapping as GetSnippetFolderKey, except that "MS" gives "\SQL Server" with a space.
        /// This matches the connection and category key names.
        /// </summary>
        private static string GetProviderFullName(string productPrefix)
        {
            if (productPrefix == "My")
                return "\\MySQL";
            if (productPrefix == "Ora")
                return "\\Oracle";
            if (productPrefix == "MS")
                return "\\SQL Server";

            return "\\PostgreSql";
        }
        #endregion

        #region Email Sending

        /// <summary>
        /// Sends the email asynchronically.                   
        /// </summary>
        /// <param name="mailTo">Email address of recipient</param>
        /// <param name="mailToName">Name of recipient</param>
        /// <param name="mailFrom">Email address of sender</param>
        /// <param name="subject">Subject</param>
        /// <param name="text">Text</param>
        /// <param name="attachment">File name of attachment</param>
        public static void SendMail(
            [MarshalAs(UnmanagedType.LPStr)] string mailTo,
            [MarshalAs(UnmanagedType.LPStr)] string mailToName,
            [MarshalAs(UnmanagedType.LPStr)] string mailFrom,
            [MarshalAs(UnmanagedType.LPStr)] string subject,
            [MarshalAs(UnmanagedType.LPStr)] string text,
            [MarshalAs(UnmanagedType.LPStr)] string attachment)
        {
            // Returns as soon as the thread starts. The caller never learns whether the mail was
            // sent, since errors are only logged inside the thread.
            var thr = new Thread(
                () =>
                {
                    Log("Send mail start: mailTo - " + mailTo + ", mailToName - " + mailToName + ", mailFrom - " + mailFrom + ", subject - " + subject + ", text - " + text + ", attachment - " + attachment);
                    try
                    {
                        // IntPtr.Zero is passed as the last argument, and all six strings are
                        // passed through as given.
                        MailSender.Send(mailTo, mailToName, mailFrom, subject, text, attachment, IntPtr.Zero);
                        Log("Sended");
                    }
                    catch (Exception ex)
                    {
                        Log(ex);
                    }
                })
            {
                // A foreground thread keeps the process alive until it finishes, so the send is
                // not cut off if the caller exits right away.
                IsBackground = false
            };

            thr.Start();
        }
        #endregion

        #region CustomAction support

        public static void Initialize()
        {
            // Each call adds one more handler, so calling Initialize twice registers the resolver
            // twice.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                var setupUtilsPath = Assembly.GetExecutingAssembly().Location;
                var assemblyName = new AssemblyName(args.Name);
                // Looks only for "<simple name>.dll" in this assembly's folder. The requested
                // version and culture are ignored.
                var absolutePath = Path.Combine(Path.GetDirectoryName(setupUtilsPath), assemblyName.Name + ".dll");
                if (File.Exists(absolutePath))
                {
                    return Assembly.LoadFrom(absolutePath);
                }
                // Returning null lets the runtime go on and report the load failure as usual.
                return null;
            };
        }

        /// <summary>
        /// Returns the name's length and the name itself. For example, "C:\a\setup.tmp" gives
        /// "setup" and 5. A null path gives a null name, whose Length throws, so the catch returns
        /// an empty string and 0.
        /// </summary>
        public static int FileNameWithoutExtension(
            [MarshalAs(UnmanagedType.AnsiBStr)]string path,
            [MarshalAs(UnmanagedType.AnsiBStr)]out string fileName)
        {
            try
            {
                fileName = Path.GetFileNameWithoutExtension(path);
                return fileName.Length;
            }
            catch
            {
                fileName = string.Empty;
                return 0;
            }
        }

        /// <summary>
        /// "VS8" to "VS14" map to the InstallDir value of Software\Microsoft\VisualStudio\8.0 up to
        /// 14.0. Types starting with "VS15" or "VS16" use the setup-instance lists. Any other type
        /// leaves the result empty.
        /// </summary>
        public static int GetVSDir(
            [MarshalAs(UnmanagedType.AnsiBStr)]string vsType,
            [MarshalAs(UnmanagedType.AnsiBStr)]out string dir, int maxLength)
        {
            var res = string.Empty;

            const string valueName = @"InstallDir";
            if (vsType == "VS8")
                res = RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "8.0"), valueName);
            else if (vsType == "VS9")
                res = RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "9.0"), valueName);
            else if (vsType == "VS10")
                res = RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "10.0"), valueName);
            else if (vsType == "VS11")
                res = RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "11.0"), valueName);
            else if (vsType == "VS12")
                res = RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "12.0"), valueName);
            else if (vsType == "VS14")
                res = RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "14.0"), valueName);
            else if (vsType.StartsWith("VS15") || vsType.StartsWith("VS16"))
                res = GetVsInstanceInstallationDir(vsType);

            // Cuts the result to maxLength and returns its length. When the registry value is
            // missing, res is null, and CreateReturnString turns that into an empty string and 0.
            var strLength = CreateReturnString(ref res, maxLength);
            dir = res;
            return strLength;
        }

        /// <summary>
        /// True when the enumeration yields at least one instance. The path itself is not checked.
        /// </summary>
        public static bool VS2026Installed()
        {
            return VS2026.GetVs2026Instances().FirstOrDefault() != null;
        }

        public static bool VS2022Installed()
        {
            return VS2022.GetVs2022Instances().FirstOrDefault() != null;
        }

        public static bool VS2019Installed()
        {
            return VS2019.GetVs2019Instances().FirstOrDefault() != null;
        }

        public static bool VS2017Installed()
        {
            return VS2017.GetVs2017Instances().FirstOrDefault() != null;
        }

        /// <summary>
        /// Registry-based: GetDevenvPath returns a path for any non-empty InstallDir value, so this
        /// is true even when devenv.exe is not on disk.
        /// </summary>
        public static bool VS2015Installed()
        {
            return GetVS2015Path() != null;
        }

        public static bool VS2013Installed()
        {
            return GetVS2013Path() != null;
        }

        public static bool VS2012Installed()
        {
            return GetVS2012Path() != null;
        }

        public static bool VS2010Installed()
        {
            return GetVS2010Path() != null;
        }

        public static bool VS2008Installed()
        {
            return GetVS2008Path() != null;
        }

        /// <summary>
        /// True whenever the registry value exists. The file is not checked here, unlike in
        /// RunMS2008.
        /// </summary>
        public static bool MS2008Installed()
        {
            return GetMS2008Path() != null;
        }

        /// <summary>
        /// RegValue returns a value's text even when it is empty, so an empty StubExePath still
        /// counts as installed here.
        /// </summary>
        public static bool MS2012Installed()
        {
            return GetMS2012Path() != null;
        }

        public static bool MS2014Installed()
        {
            return GetMS2014Path() != null;
        }

        public static bool MS2016Installed()
        {
            return GetMS2016Path() != null;
        }

        public static bool MS2017Installed()
        {
            return GetMS2017Path() != null;
        }

        public static bool MS2018Installed()
        {
            return GetMS2018Path() != null;
        }

        public static bool MS19Installed()
        {
            return GetMS19Path() != null;
        }

        public static bool MS20Installed()
        {
            return GetMS20Path() != null;
        }

        /// <summary>
        /// Uses the instance list, as the VS2017 and later checks do, not a registry value.
        /// </summary>
        public static bool MS21Installed()
        {
            return SSMS21.GetSsms21Instances().FirstOrDefault() != null;
        }

        public static bool MS22Installed()
        {
            return SSMS22.GetSsms22Instances().FirstOrDefault() != null;
        }

        /// <summary>
        /// StartProcess returns false when no path is found or the file is absent. The Run methods
        /// are the only ones that test for the file on disk.
        /// </summary>
        public static bool RunVS2026()
        {
            return StartProcess(GetVS2026Path());
        }

        public static bool RunVS2022()
        {
            return StartProcess(GetVS2022Path());
        }

        public static bool RunVS2019()
        {
            return StartProcess(GetVS2019Path());
        }

        public static bool RunVS2017()
        {
            return StartProcess(GetVS2017Path());
        }

        public static bool RunVS2015()
        {
            return StartProcess(GetVS2015Path());
        }

        public static bool RunVS2013()
        {
            return StartProcess(GetVS2013Path());
        }

        public static bool RunVS2012()
        {
            return StartProcess(GetVS2012Path());
        }

        public static bool RunVS2010()
        {
            return StartProcess(GetVS2010Path());
        }

        public static bool RunVS2008()
        {
            return StartProcess(GetVS2008Path());
        }

        public static bool RunMS2008()
        {
            return StartProcess(GetMS2008Path());
        }

        public static bool RunMS2012()
        {
            return StartProcess(GetMS2012Path());
        }

        public static bool RunMS2014()
        {
            return StartProcess(GetMS2014Path());
        }

        public static bool RunMS2016()
        {
            return StartProcess(GetMS2016Path());
        }

        public static bool RunMS2017()
        {
            return StartProcess(GetMS2017Path());
        }

        public static bool RunMS2018()
        {
            return StartProcess(GetMS2018Path());
        }

        public static bool RunMS19()
        {
            return StartProcess(GetMS19Path());
        }

        public static bool RunMS20()
        {
            return StartProcess(GetMS20Path());
        }

        public static bool RunMS21()
        {
            return StartProcess(GetMS21Path());
        }

        public static bool RunMS22()
        {
            return StartProcess(GetMS22Path());
        }

        /// <summary>
        /// processId arrives as text. If it is not an integer, a message box is shown and the
        /// method returns without doing anything else.
        /// </summary>
        public static void ProcessTerminator(
            [MarshalAs(UnmanagedType.LPStr)]string processId,
            [MarshalAs(UnmanagedType.Bool)]bool orderly)
        {
            Log("Start ProcessTerminator(" + processId + ")");
            if (!int.TryParse(processId, out var id))
            {
                System.Windows.Forms.MessageBox.Show(string.Format(@"Invalid ProcessId = {0}", processId));
                return;
            }

            try
            {
                // GetProcessById throws when no process has that id. The empty catch below turns
                // that into a silent no-op.
                var process = System.Diagnostics.Process.GetProcessById(id);
                if (process != null)
                {
                    // The orderly path only asks the main window to close, so a process without a
                    // main window keeps running. Kill ends it at once. Neither path waits for the
                    // process to exit.
                    if (orderly)
                        process.CloseMainWindow();
                    else
                        process.Kill();
                }
            }
            catch
            {
                // ignored
            }
        }
        #endregion

        #region Registry shorthands

        private static string GetMS2008Path()
        {
            // Reads InstallDir and appends "Ssms.exe" unless the value already ends in ".exe".
            var installDir = RegValue(@"Software\Microsoft\Microsoft SQL Server\100\Tools\Shell", @"InstallDir");
            if (string.IsNullOrEmpty(installDir))
                return null;

            return (installDir.EndsWith(".exe")) ? installDir : Path.Combine(installDir, @"Ssms.exe");
        }

        private static string GetMS2012Path()
        {
            // string.Format gives the key "Software\Microsoft\AppEnv\10.0\Apps\ssms_11.0\". The
            // StubExePath value there is used as the executable path as it stands.
            return RegValue(string.Format(@"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\", "11.0"), @"StubExePath");
        }

        private static string GetMS2014Path()
        {
            return RegValue(string.Format(@"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\", "12.0"), @"StubExePath");
        }

        private static string GetMS2016Path()
        {
            // 2016 RTM   uses 10.0 AppEnv values into <VS/Installer folder>/2016_msi_setup/MsiSetup/SetupNetFx4_x86_x64.xml
            var fileName = RegValue(string.Format(@"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\", "13.0"), @"StubExePath");
            // The first non-empty value wins. The 14.0 key is read only when the 10.0 key gives
            // nothing.
            if (!string.IsNullOrEmpty(fileName))
                return fileName;

            // 2016 CU (13.0.16000.17, 13.0.16001.87) use 14.0 AppEnv values into <VS/Installer folder>/2016_msi_setup/MsiSetup/SetupNetFx4_x86_x64.xml
            return RegValue(string.Format(@"Software\Microsoft\AppEnv\14.0\Apps\ssms_{0}\", "13.0"), @"StubExePath");
        }

        private static string GetMS2017Path()
        {
            // 2017 RTM   use 10.0 AppEnv values
            var fileName = RegValue(string.Format(@"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\", "14.0"), @"StubExePath");
            if (!string.IsNullOrEmpty(fileName))
                return fileName;

            // 2017 CU,   14.0.3015.40 use 14.0 AppEnv values
            return RegValue(string.Format(@"Software\Microsoft\AppEnv\14.0\Apps\ssms_{0}\", "14.0"), @"StubExePath");
        }

        private static string GetMS2018Path()
        {
            // 2018 RTM   use 10.0 AppEnv values
            var fileName = RegValue(string.Format(@"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\", "15.0"), @"StubExePath");
            if (!string.IsNullOrEmpty(fileName))
                return fileName;

            // 2018 CU,   15.0.* use 15.0 AppEnv values
            return RegValue(string.Format(@"Software\Microsoft\AppEnv\15.0\Apps\ssms_{0}\", "15.0"), @"StubExePath");
        }

        /// <summary>
        /// Up to three keys are tried in order: 10.0 with ssms_16.0, then 15.0 with ssms_16.0, then
        /// 15.0 with ssms_19.0.
        /// </summary>
        private static string GetMS19Path()
        {
            // 2019 RTM   used 10.0 AppEnv values
            var fileName = RegValue(string.Format(@"Software\Microsoft\AppEnv\10.0\Apps\ssms_{0}\", "16.0"), @"StubExePath");
            if (string.IsNullOrEmpty(fileName))
            {
                // 2019 RC ML16.0.* use 15.0 AppEnv values
                fileName = RegValue(string.Format(@"Software\Microsoft\AppEnv\15.0\Apps\ssms_{0}\", "16.0"), @"StubExePath");
            }

            if (!string.IsNullOrEmpty(fileName))
                return fileName;

            // 2019 RTM   uses 15.0 AppEnv values 
            return RegValue(string.Format(@"Software\Microsoft\AppEnv\15.0\Apps\ssms_{0}\", "19.0"), @"StubExePath");
        }

        private static string GetMS20Path()
        {
            return RegValue(string.Format(@"Software\Microsoft\AppEnv\15.0\Apps\ssms_{0}\", "20.0"), @"StubExePath");
        }

        private static string GetMS21Path()
        {
            var setupConfig = SSMS21.GetSsms21Instances().FirstOrDefault();
            // If no instance is found, the ?. operator yields null, GetSsmsPath returns null, and
            // MS21Installed and RunMS21 report false.
            return GetSsmsPath(setupConfig?.GetInstallationPath());
        }

        private static string GetMS22Path()
        {
            var setupConfig = SSMS22.GetSsms22Instances().FirstOrDefault();
            return GetSsmsPath(setupConfig?.GetInstallationPath());
        }

        private static string GetVS2026Path()
        {
            var setupConfig = VS2026.GetVs2026Instances().FirstOrDefault();
            // Takes the first instance only and builds the path
            // <installation>\Common7\IDE\devenv.exe.
            return GetDevenvCommunityPath(setupConfig?.GetInstallationPath());
        }

        private static string GetVS2022Path()
        {
            var setupConfig = VS2022.GetVs2022Instances().FirstOrDefault();
            return GetDevenvCommunityPath(setupConfig?.GetInstallationPath());
        }

        private static string GetVS2019Path()
        {
            var setupConfig = VS2019.GetVs2019Instances().FirstOrDefault();
            return GetDevenvCommunityPath(setupConfig?.GetInstallationPath());
        }

        private static string GetVS2017Path()
        {
            var setupConfig = VS2017.GetVs2017Instances().FirstOrDefault();
            return GetDevenvCommunityPath(setupConfig?.GetInstallationPath());
        }

        private static string GetVS2015Path()
        {
            // The registry value is a folder that GetDevenvPath completes with "devenv.exe".
            return GetDevenvPath(RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "14.0"), @"InstallDir"));
        }

        private static string GetVS2013Path()
        {
            return GetDevenvPath(RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "12.0"), @"InstallDir"));
        }

        private static string GetVS2012Path()
        {
            return GetDevenvPath(RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "11.0"), @"InstallDir"));
        }

        private static string GetVS2010Path()
        {
            return GetDevenvPath(RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "10.0"), @"InstallDir"));
        }

        private static string GetVS2008Path()
        {
            return GetDevenvPath(RegValue(string.Format(@"Software\Microsoft\VisualStudio\{0}\", "9.0"), @"InstallDir"));
        }

        /// <summary>
        /// Only a lower-case ".exe" suffix is treated as a full executable path. Anything else gets
        /// "devenv.exe" appended.
        /// </summary>
        private static string GetDevenvPath(string installPath)
        {
            if (string.IsNullOrEmpty(installPath))
                return null;

            return (installPath.EndsWith(".exe")) ? installPath : Path.Combine(installPath, "devenv.exe");
        }

        /// <summary>
        /// For example, "C:\VS\2022\Community" gives "C:\VS\2022\Community\Common7\IDE\devenv.exe".
        /// Null or empty input gives null.
        /// </summary>
        private static string GetDevenvCommunityPath(string installPath)
        {
            if (string.IsNullOrEmpty(installPath))
                return null;

            return (installPath.EndsWith(".exe"))
                ? installPath
                : Path.Combine(installPath, @"Common7", @"IDE", @"devenv.exe");
        }

        /// <summary>
        /// Same rule as GetDevenvCommunityPath, but it ends in "ssms.exe".
        /// </summary>
        private static string GetSsmsPath(string installPath)
        {
            if (string.IsNullOrEmpty(installPath))
                return null;

            return (installPath.EndsWith(".exe"))
                ? installPath
                : Path.Combine(installPath, @"Common7", @"IDE", @"ssms.exe");
        }

        /// <summary>
        /// Always reads HKEY_LOCAL_MACHINE through the 32-bit view and returns the value as text.
        /// Returns null when the key or value is missing. Both keys are disposed on every path.
        /// </summary>
        private static string RegValue(string keyString, string valueName)
        {
            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var key = hklm.OpenSubKey(keyString))
            {
                if (key != null)
                {
                    var val = key.GetValue(valueName, null);
                    if (val != null) return val.ToString();
                }
            }

            return null;
        }
        #endregion

        #region Auxiliary helpers

        private static string GetVsInstanceInstallationDir(string type)
        {
            // The type has the form "VS16_1". The prefix picks VS2017 or VS2019, and the number
            // after the underscore is an index into that product's instance list. Errors from
            // splitting or parsing are not caught here or in GetVSDir.
            var vsTypeAndDisplayVer = type.Split('_');
            var displayVer = int.Parse(vsTypeAndDisplayVer[1]);

            ISetupInstance[] instances = null;
            if (vsTypeAndDisplayVer[0] == "VS15")
                instances = VS2017.GetVs2017Instances().ToArray();

            if (vsTypeAndDisplayVer[0] == "VS16")
                instances = VS2019.GetVs2019Instances().ToArray();

            // The index must be lower than the count. For example, "VS16_1" needs at least two
            // VS2019 instances and returns the second one's path. Otherwise the result is "".
            if (instances != null && instances.Length > displayVer)
                return instances[displayVer].GetInstallationPath();

            return "";
        }

        /// <summary>
        /// Truncates res to at most maxLength characters and returns the final length. For example,
        /// "C:\abcdef" with maxLength 4 becomes "C:\a" and returns 4. A null res, or a negative
        /// maxLength with a longer res, throws inside and ends as "" and 0.
        /// </summary>
        private static int CreateReturnString(ref string res, int maxLength)
        {
            var strLength = maxLength;

            try
            {
                if (res.Length > maxLength)
                {
                    res = res.Substring(0, strLength);
                }

                strLength = res.Length;
            }
            catch
            {
                res = string.Empty;
                strLength = 0;
            }

            return strLength;
        }

        private static bool StartProcess(string fileName)
        {
            // Returns false for an empty path or a missing file, without trying to start anything.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) 
                return false;
            // UseShellExecute lets the shell launch the executable. An exception from Start is not
            // caught and reaches the caller.
            var process = new System.Diagnostics.Process
            {
                StartInfo = { FileName = fileName, UseShellExecute = true }
            };
            process.Start();
            // True only means Start returned. The launched program may still fail afterwards.
            return true;
        }
        #endregion

        #region Logging

        public static void Log(Exception ex)
        {
        }

        public static void Log(string info)
        {
        }
        #endregion
    }
}

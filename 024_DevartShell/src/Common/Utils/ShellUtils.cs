using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Devart.Shell.Common.Utils
{
    public static class IocContainerExtentions
    {
        public static T Resolve<T>(IIocContainer container)
        {
            return container.Resolve<T>();
        }
    }

    public static class ClipboardUtils
    {
        public static void SetDataToClipboard(string data, string format)
        {
            Clipboard.SetData(format, data);
        }
    }

    public static class RegUtils
    {
        /// <summary>
        /// The program's folder in the user's documents (made when create is set).
        /// </summary>
        public static string GetApplicationDocumentsDirectory(bool create)
        {
            string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Application.ProductName);
            if (create)
            {
                Directory.CreateDirectory(directory);
            }
            return directory;
        }

        /// <summary>
        /// The folder kept as the value of that name under the program's Folders key, if it exists
        /// (or create is set, and it is made); else defaultDirectory.
        /// </summary>
        public static string GetDirectoryFromRegistry(string defaultDirectory, string valueName, bool create)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ServiceManager.Shell.GetRegistryRoot() + @"Folders\"))
            {
                if (!(key?.GetValue(valueName) is string directory) || string.IsNullOrEmpty(directory))
                {
                    return defaultDirectory;
                }
                if (create)
                {
                    Directory.CreateDirectory(directory);
                }
                return Directory.Exists(directory) ? directory : defaultDirectory;
            }
        }
    }

    public static class MiscUtils
    {
        /// <summary>
        /// The bytes as hexadecimal digits, after "0x" with prefix.
        /// </summary>
        public static string ToHex(byte[] bytes, bool prefix)
        {
            return (prefix ? "0x" : string.Empty) + BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        public static bool IsNull(object value) => value == null || value is DBNull;

        /// <summary>
        /// Puts the editor where the control is (its parent, place, docking, tab order and name)
        /// and the control's text in it when copyText is set; control then is the editor.
        /// </summary>
        public static void SubstituteControl(ICodeEditor editor, ref Control control, bool copyText)
        {
            Control substitute = (Control)editor;
            substitute.Bounds = control.Bounds;
            substitute.Anchor = control.Anchor;
            substitute.Dock = control.Dock;
            substitute.TabIndex = control.TabIndex;
            substitute.Name = control.Name;
            if (copyText)
            {
                editor.Text = control.Text;
            }
            Control parent = control.Parent;
            if (parent != null)
            {
                int index = parent.Controls.GetChildIndex(control);
                parent.Controls.Remove(control);
                parent.Controls.Add(substitute);
                parent.Controls.SetChildIndex(substitute, index);
            }
            control.Dispose();
            control = substitute;
        }
    }

    public static class FileUtils
    {
        /// <summary>
        /// The file name with the time (now, local or UTC) before its extension: Compile202612141200.csv.
        /// </summary>
        public static string AppendTimestamp(string fileName, bool localTime, string format)
        {
            DateTime now = localTime ? DateTime.Now : DateTime.UtcNow;
            return Path.GetFileNameWithoutExtension(fileName) + now.ToString(format) + Path.GetExtension(fileName);
        }

        /// <summary>
        /// Checks a file name the user gave; a relative one is taken in folder (path is then the
        /// full one). FileNotExist: the name is empty, not a valid path, names a folder, or its
        /// folder does not exist; FileNameAssumed: the file
        /// exists (to be read, or asked about before it is overwritten); Valid: a new file.
        /// </summary>
        public static ValidatePathResult ValidatePath(ref string path, string folder, ValidatePathOptions options, IWin32Window owner)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return ValidatePathResult.FileNotExist;
            }
            string fullPath;
            try
            {
                fullPath = Path.GetFullPath(Path.IsPathRooted(path.Trim()) || string.IsNullOrEmpty(folder) ? path.Trim() : Path.Combine(folder, path.Trim()));
            }
            catch (Exception exception) when (exception is ArgumentException || exception is NotSupportedException || exception is PathTooLongException)
            {
                return ValidatePathResult.FileNotExist;
            }
            path = fullPath;
            if (Directory.Exists(fullPath) || !Directory.Exists(Path.GetDirectoryName(fullPath)))
            {
                return ValidatePathResult.FileNotExist;
            }
            if (File.Exists(fullPath))
            {
                return ValidatePathResult.FileNameAssumed;
            }
            return ValidatePathResult.Valid;
        }
    }
}

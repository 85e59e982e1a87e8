using System;
using System.IO;
using System.Windows.Forms;

namespace Devart.Shell.Common.Utils
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Disposes the object if it is disposable.
        /// </summary>
        public static void TryDispose(object value)
        {
            (value as IDisposable)?.Dispose();
        }
    }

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
    }
}

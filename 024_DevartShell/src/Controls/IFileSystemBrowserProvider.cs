using System.Collections.Generic;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// The folders of a file system a FolderBrowserForm shows (the local one, or a server's).
    /// </summary>
    public interface IFileSystemBrowserProvider
    {
        IEnumerable<string> GetRoots();

        IEnumerable<string> GetDirectories(string path);
    }
}

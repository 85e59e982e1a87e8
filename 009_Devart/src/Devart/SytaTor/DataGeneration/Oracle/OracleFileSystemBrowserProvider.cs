using System.Collections.Generic;
using System.IO;
using Devart.Shell.Controls;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The folders of the connection's server machine. The stand-in server (a database file) runs
	/// on this machine, so they are read from the local file system.
	/// </summary>
	internal class OracleFileSystemBrowserProvider : IFileSystemBrowserProvider
	{
		public OracleFileSystemBrowserProvider(IDataConnectionSupport connectionSupport)
		{
		}

		public IEnumerable<string> GetRoots()
		{
			return Directory.GetLogicalDrives();
		}

		public IEnumerable<string> GetDirectories(string path)
		{
			return Directory.GetDirectories(path);
		}
	}
}

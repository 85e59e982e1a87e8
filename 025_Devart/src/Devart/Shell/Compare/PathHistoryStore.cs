using System.Collections.Generic;
using Devart.Common;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// The paths used recently, kept apart for files and folders and for each compared unit (the
	/// side of a comparison), for the drop-down lists of the browse controls.
	/// </summary>
	public static class PathHistoryStore
	{
		private static readonly Dictionary<int, PathHistory> files = new Dictionary<int, PathHistory>();
		private static readonly Dictionary<int, PathHistory> folders = new Dictionary<int, PathHistory>();

		public static PathHistory GetFiles(int unitIndex)
		{
			return Get(files, unitIndex);
		}

		public static PathHistory GetFolders(int unitIndex)
		{
			return Get(folders, unitIndex);
		}

		private static PathHistory Get(Dictionary<int, PathHistory> histories, int unitIndex)
		{
			lock (histories)
			{
				PathHistory history;
				if (!histories.TryGetValue(unitIndex, out history))
				{
					history = new PathHistory();
					histories.Add(unitIndex, history);
				}
				return history;
			}
		}
	}

	/// <summary>
	/// Paths, the most recent first.
	/// </summary>
	public class PathHistory
	{
		private readonly List<string> paths = new List<string>();

		/// <summary>
		/// A copy of the paths, the most recent first.
		/// </summary>
		public string[] List
		{
			get
			{
				lock (paths)
					return paths.ToArray();
			}
		}

		/// <summary>
		/// Puts the path first; a path equal to it (as PathHelper compares paths) moves up instead
		/// of being listed twice.
		/// </summary>
		public void Add(string path)
		{
			lock (paths)
			{
				paths.RemoveAll(p => PathHelper.PathsAreEqual(p, path));
				paths.Insert(0, path);
			}
		}
	}
}

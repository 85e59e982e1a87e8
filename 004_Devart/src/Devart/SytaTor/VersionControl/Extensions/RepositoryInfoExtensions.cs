using System.IO;

namespace Devart.SytaTor.VersionControl.Extensions
{
	public static class RepositoryInfoExtensions
	{
		/// <summary>
		/// The full path of a file named by its path in the repository (the path itself when there
		/// is no repository).
		/// </summary>
		public static string GetFilePath(this IRepositoryInfo repository, string fileInRepository)
		{
			return repository == null ? fileInRepository : Path.Combine(repository.RepositoryPath, fileInRepository ?? string.Empty);
		}
	}
}

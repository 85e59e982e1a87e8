namespace Devart.SytaTor.VersionControl
{
	/// <summary>
	/// A repository whose working copy holds snapshot files: the folder it is checked out to.
	/// </summary>
	public interface IRepositoryInfo
	{
		string Name { get; }

		string RepositoryPath { get; }
	}
}

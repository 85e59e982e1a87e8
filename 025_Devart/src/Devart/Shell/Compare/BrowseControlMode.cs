namespace Devart.Shell.Compare
{
	/// <summary>
	/// What a <see cref="BrowseControl"/> picks: the browse button opens a file dialog or a folder
	/// dialog, and the drop-down shows the matching path history.
	/// </summary>
	public enum BrowseControlMode
	{
		BrowseFiles,
		BrowseFolders
	}
}

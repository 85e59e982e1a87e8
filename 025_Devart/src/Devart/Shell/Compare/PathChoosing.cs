namespace Devart.Shell.Compare
{
	/// <summary>
	/// Called when a path is chosen in a <see cref="BrowseControl"/>: picked in a dialog or in the
	/// drop-down list, dropped, or typed and confirmed with Enter.
	/// </summary>
	/// <param name="sender">The control the path was chosen in.</param>
	/// <param name="path">The chosen path, as entered.</param>
	public delegate void PathChoosing(BrowseControl sender, string path);
}

namespace Devart.Shell.Compare
{
	/// <summary>
	/// Represents the method that handles a TAB press.
	/// </summary>
	public delegate void TabEventHandler(object sender, TabEventArgs e);
}

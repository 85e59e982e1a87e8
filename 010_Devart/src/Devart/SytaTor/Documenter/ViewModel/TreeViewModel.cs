namespace Devart.SytaTor.Documenter.ViewModel
{
	/// <summary>
	/// The document tree: the cover page, then the servers with their databases, users, roles and
	/// profiles.
	/// </summary>
	public class TreeViewModel
	{
		public TreeNodeViewModel CoverPage { get; set; }

		public TreeNodeViewModel ServersPage { get; set; }
	}
}

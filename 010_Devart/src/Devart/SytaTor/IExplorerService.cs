namespace Devart.SytaTor
{
	/// <summary>
	/// The Database Explorer: CurrentConnection is the connection of the selected node.
	/// </summary>
	public interface IExplorerService
	{
		IDataConnection CurrentConnection { get; }

		/// <summary>
		/// Selects the object's node (an ExplorerItem: its connection, owner, type folder and name),
		/// reading the nodes above it as needed.
		/// </summary>
		void Select(IDbObject dbObject);

		/// <summary>
		/// The explorer's nodes of the connection: StartRefresh(null) reads them again.
		/// </summary>
		Devart.Shell.IHierarchy GetHierarchy(IDataConnection connection);
	}
}

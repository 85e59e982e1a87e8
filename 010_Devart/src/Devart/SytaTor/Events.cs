namespace Devart.SytaTor
{
	/// <summary>
	/// What the parts ask of the connections' user interface: Connectivity makes connections,
	/// DatabaseExplorer shows them.
	/// </summary>
	public static class Events
	{
		public static ConnectivityEvents Connectivity { get; } = new ConnectivityEvents();

		public static DatabaseExplorerEvents DatabaseExplorer { get; } = new DatabaseExplorerEvents();
	}
}

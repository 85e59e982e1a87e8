using Devart.Shell;

namespace Devart.SytaTor
{
	public class DatabaseExplorerEvents
	{
		/// <summary>
		/// Expands the connection's node in the Database Explorer (its schemas are read).
		/// </summary>
		public void ExpandNode(IDataConnection connection)
		{
			if (connection != null)
				((ExplorerService)ServiceManager.GetService<IExplorerService>()).Expand(connection);
		}
	}
}

using System.Data;
using Devart.Shell;
using Devart.SytaTor.Data;

namespace Devart.SytaTor
{
	public static class DataConnectionUtils
	{
		/// <summary>
		/// The connection of the Database Explorer's selected node, or null.
		/// </summary>
		public static IDataConnection GetCurrentConnection() => ServiceManager.GetService<IExplorerService>().CurrentConnection;

		/// <summary>
		/// Gives back a connection that LockConnection gave, held as the provider's connection type.
		/// </summary>
		public static void UnlockConnection(this IDataConnectionSupport connectionSupport, IDbConnection connection)
		{
			connectionSupport.UnlockConnection((IDbConnectionExtension)connection);
		}
	}
}

namespace Devart.SytaTor
{
	public static class SqlCompleteUtils
	{
		/// <summary>
		/// The scope of a connection's names: its provider and server.
		/// </summary>
		public static string GetConnectionScopeMoniker(IDataConnectionSupport connectionSupport) => connectionSupport.Provider.ToString("B") + connectionSupport.ServerIdentity;

		/// <summary>
		/// Makes the database's names of the connection's server a scope that completion offers. The
		/// completion engine (020) is not in the build, so there is no scope to add them to.
		/// </summary>
		public static void AddServerScope(IDataConnectionSupport connectionSupport, string database)
		{
		}
	}
}

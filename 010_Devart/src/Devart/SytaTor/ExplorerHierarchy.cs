using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// A connection's nodes in the Database Explorer. Only StartRefresh is served: the explorer
	/// reads its nodes itself.
	/// </summary>
	internal class ExplorerHierarchy : IHierarchy
	{
		private readonly ExplorerService explorer;
		private readonly IDataConnection connection;

		public ExplorerHierarchy(ExplorerService explorer, IDataConnection connection)
		{
			this.explorer = explorer;
			this.connection = connection;
		}

		/// <summary>
		/// Reads the connection's nodes again (a node's children are read with the connection's).
		/// </summary>
		public void StartRefresh(INode node) => explorer.Refresh(connection);

		public INode ExpandPath(string path, bool select, bool expand, bool createChildren) => throw new NotSupportedException();

		public void Synchronize() => throw new NotSupportedException();

		public void RestoreSyncState() => throw new NotSupportedException();

		public IEnumerable<INode> GetChildren(INode node) => throw new NotSupportedException();

		public object GetProperty(string name) => throw new NotSupportedException();
	}
}

using System;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// An exception thrown while a hierarchy read the children of the node (null for its roots).
	/// </summary>
	public class HierarchyAsyncErrorEventArgs : AsyncExceptionEventArgs
	{
		public HierarchyAsyncErrorEventArgs(INode node, Exception exception)
			: base(exception)
		{
			Node = node;
		}

		public INode Node { get; }
	}
}

using System;
using Devart.Shell;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// A node of a hierarchy (null for its roots).
	/// </summary>
	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(INode node)
		{
			Node = node;
		}

		public INode Node { get; }
	}
}

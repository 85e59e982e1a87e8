using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// A node of a DataConnectionHierarchy: its object, and its children once they are read.
	/// </summary>
	public class Node : INode
	{
		private readonly DataConnectionHierarchy hierarchy;

		public Node(DataConnectionHierarchy hierarchy, Node parent, object nodeObject, string displayText)
		{
			this.hierarchy = hierarchy;
			Parent = parent;
			NodeObject = nodeObject;
			DisplayText = displayText;
		}

		public Node Parent { get; }

		public object NodeObject { get; }

		public string DisplayText { get; }

		/// <summary>
		/// A node that has no children, whatever its object.
		/// </summary>
		public bool IsAlwaysLeaf { get; set; }

		/// <summary>
		/// The children read, or null before they are.
		/// </summary>
		public IList<Node> Children { get; internal set; }

		/// <summary>
		/// The display texts from the root down to the node, separated by backslashes.
		/// </summary>
		public string Path => Parent == null ? DisplayText : Parent.Path + "\\" + DisplayText;

		public void OnDelete(bool notify)
		{
			hierarchy.RemoveNode(this, notify);
		}
	}
}

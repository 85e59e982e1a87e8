/*
 * Runs a depth-first, pre-order search over a TreeView. TreeNodeFinder hands each node to a
 * matcher delegate, which stops the walk by setting the ref doContinue flag to false and returns
 * the node to report. TagNodeFinder supplies a matcher that stops at the first node whose Tag
 * equals the given tag.
 */
using System;
using System.Windows.Forms;


namespace Interop
{
	internal class TreeNodeFinder
	{
		public delegate TreeNode NodeMatcher(TreeNode node, ref bool doContinue);

		protected TreeView treeView;
		protected NodeMatcher matcher;

		public TreeNodeFinder(TreeView owner, NodeMatcher handlermethod)
		{
			treeView = owner;
			matcher = handlermethod;
		}

		public TreeNode FindNode()
		{
			bool doContinue = false;
			foreach (TreeNode n in treeView.Nodes)
			{
				TreeNode result = FindNodeRecursive(n, ref doContinue);
				if (!doContinue)
					return result;
			}
			return null;
		}

		protected TreeNode FindNodeRecursive(TreeNode node, ref bool doContinue)
		{
			// The flag is reset before each node, so a matcher that leaves it untouched keeps the
			// search going.
			doContinue = true;
			TreeNode result = matcher(node, ref doContinue);
			if (!doContinue)
				return result;
			foreach (TreeNode n in node.Nodes)
			{
				result = FindNodeRecursive(n, ref doContinue);
				if (!doContinue)
					return result;
			}
			return null;
		}


	}

	internal class TagNodeFinder : TreeNodeFinder
	{
		private object _tag;

		public TagNodeFinder(TreeView owner, object tag)
			: base(owner, null)
		{
			_tag = tag;
			// The base constructor receives null because an instance method cannot be referenced
			// in the base call, so the matcher is set right after it.
			matcher = new NodeMatcher(MatchTag);
		}

		private TreeNode MatchTag(TreeNode node, ref bool doContinue)
		{
			// A null tag never matches, and neither does a node without a Tag.
			if ((node.Tag != null) && (_tag != null) && (node.Tag.Equals(_tag)))
			{
				doContinue = false;
				return node;
			}
			return null;
		}
	}
}

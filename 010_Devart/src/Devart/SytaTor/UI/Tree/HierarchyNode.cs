/*
 * Loads a node's children lazily: with a loader, a placeholder child makes the node expandable
 * until LoadChildren swaps it for the loader's nodes, once. ReloadChildren forces a fresh load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.UI.Tree
{
	/// <summary>
	/// A node of a HierarchyControl; its children come from the loader when the node is first
	/// expanded or asked for them.
	/// </summary>
	public class HierarchyNode : TreeNode, INode
	{
		private readonly Func<IEnumerable<HierarchyNode>> childrenLoader;

		public HierarchyNode(string displayText, object nodeObject, Func<IEnumerable<HierarchyNode>> childrenLoader)
			: base(displayText)
		{
			NodeObject = nodeObject;
			this.childrenLoader = childrenLoader;
			if (childrenLoader != null)
			{
				// Empty placeholder that LoadChildren's Clear removes.
				Nodes.Add(new TreeNode());
			}
		}

		public object NodeObject { get; }

		public string DisplayText => Text;

		public bool ChildrenLoaded { get; private set; }

		public void LoadChildren()
		{
			if (ChildrenLoaded || childrenLoader == null)
			{
				return;
			}
			// Set before the loader runs, so a nested LoadChildren call returns at once.
			ChildrenLoaded = true;
			Nodes.Clear();
			foreach (HierarchyNode child in childrenLoader())
			{
				Nodes.Add(child);
			}
		}

		public void ReloadChildren()
		{
			ChildrenLoaded = false;
			LoadChildren();
		}

		public void OnDelete(bool notify)
		{
			// Owner is read before Remove, which detaches the node from its TreeView.
			HierarchyControl owner = TreeView?.Parent as HierarchyControl;
			Remove();
			owner?.OnNodeDeleted(this, notify);
		}
	}
}

/*
 * Wraps a TreeView of HierarchyNodes and keeps its top-level nodes in a separate roots list that
 * is rebuilt from a loader function. SetRoots stores the loader, and StartRefresh(null) clears the
 * tree and reloads it from that loader. Child nodes are loaded on demand by BeforeExpand,
 * ExpandPath and GetChildren. OnNodeDeleted keeps roots in step when a node is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.UI.Tree
{
	/// <summary>
	/// A tree of HierarchyNodes, one selected at a time; children are read when a node is first
	/// expanded, on the UI thread.
	/// </summary>
	public class HierarchyControl : UserControl, IHierarchy
	{
		private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		/// <summary>
		/// Mirrors tree.Nodes, so root lookups in ExpandPath and GetChildren need no casts.
		/// </summary>
		private readonly List<HierarchyNode> roots = new List<HierarchyNode>();
		private Func<IEnumerable<HierarchyNode>> rootsLoader;

		public HierarchyControl()
		{
			Controls.Add(tree);
			tree.BeforeExpand += (sender, e) => (e.Node as HierarchyNode)?.LoadChildren();
			tree.AfterSelect += (sender, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		public event EventHandler SelectionChanged;

		public event EventHandler<EventArgs<INode>> NodeDeleted;

		/// <summary>
		/// Holds at most one node, because the TreeView selects a single node.
		/// </summary>
		public IList<INode> SelectedNodes => tree.SelectedNode is HierarchyNode node ? new List<INode> { node } : new List<INode>();

		public void SetProperty(string name, object value)
		{
			properties[name] = value;
		}

		public object GetProperty(string name)
		{
			// An unknown name gives null.
			properties.TryGetValue(name, out object value);
			return value;
		}

		/// <summary>
		/// Shows the loader's nodes as the roots; StartRefresh(null) reads them again.
		/// </summary>
		public void SetRoots(Func<IEnumerable<HierarchyNode>> loader)
		{
			rootsLoader = loader;
			StartRefresh(null);
		}

		public void Select(INode node)
		{
			tree.SelectedNode = node as TreeNode;
		}

		public INode ExpandPath(string path, bool select, bool expand, bool createChildren)
		{
			IEnumerable<HierarchyNode> level = roots;
			HierarchyNode found = null;
			// For example, "A\B" finds the root whose Text is "A", loads its children, then finds
			// the child "B". A null path is treated as an empty name. Any missing part returns
			// null, and with duplicate names the first match wins.
			foreach (string part in (path ?? string.Empty).Split('\\'))
			{
				if (found != null)
				{
					found.LoadChildren();
					level = found.Nodes.OfType<HierarchyNode>();
				}
				found = level.FirstOrDefault(n => n.Text == part);
				if (found == null)
				{
					return null;
				}
			}
			if (createChildren)
			{
				found.LoadChildren();
			}
			if (expand)
			{
				found.Expand();
			}
			if (select)
			{
				tree.SelectedNode = found;
			}
			return found;
		}

		public void StartRefresh(INode node)
		{
			if (node == null)
			{
				roots.Clear();
				// Both lists are cleared even when there is no loader, which leaves the tree
				// empty.
				tree.Nodes.Clear();
				if (rootsLoader != null)
				{
					roots.AddRange(rootsLoader());
					tree.Nodes.AddRange(roots.ToArray());
				}
				return;
			}
			// A node from a different tree is ignored.
			if (node is HierarchyNode hierarchyNode && hierarchyNode.TreeView == tree)
			{
				hierarchyNode.ReloadChildren();
			}
		}

		/// <summary>
		/// Children are always read on the UI thread before GetChildren returns: there is no
		/// background reading to hold.
		/// </summary>
		public void Synchronize()
		{
		}

		public void RestoreSyncState()
		{
		}

		public IEnumerable<INode> GetChildren(INode node)
		{
			if (!(node is HierarchyNode hierarchyNode))
			{
				// For null or any node that is not a HierarchyNode, returns the live roots list
				// itself.
				return roots;
			}
			hierarchyNode.LoadChildren();
			return hierarchyNode.Nodes.OfType<HierarchyNode>().ToList();
		}

		internal void OnNodeDeleted(HierarchyNode node, bool notify)
		{
			// For a node that is not a root, Remove does nothing, but NodeDeleted is still raised
			// when notify is true.
			roots.Remove(node);
			if (notify)
			{
				NodeDeleted?.Invoke(this, new EventArgs<INode>(node));
			}
		}
	}
}

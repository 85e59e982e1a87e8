using System.Collections;
using System.Collections.Generic;

namespace Devart.Shell.Compare.TreeViewEx
{
	/// <summary>
	/// The child nodes of a node, or the top-level nodes of a tree. Changes and expand requests
	/// are passed up from collection to collection until the tree's own collection, which has no
	/// owner node, handles them.
	/// </summary>
	public class NodeCollection : IEnumerable<Node>
	{
		private readonly List<Node> _items = new List<Node>();
		private readonly Node _owner;

		/// <param name="owner">The node whose children these are; null for the top level.</param>
		public NodeCollection(Node owner)
		{
			_owner = owner;
		}

		public Node Owner
		{
			get { return _owner; }
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public Node this[int index]
		{
			get { return _items[index]; }
		}

		public void Add(Node node)
		{
			int oldCount = _items.Count;
			node.Owner = this;
			_items.Add(node);
			UpdateNodeCount(oldCount, _items.Count);
		}

		public bool Remove(Node node)
		{
			int oldCount = _items.Count;
			if (!_items.Remove(node))
				return false;
			NotifyRemoveNode(node);
			node.Owner = null;
			UpdateNodeCount(oldCount, _items.Count);
			return true;
		}

		public virtual void Clear()
		{
			int oldCount = _items.Count;
			Node[] removed = _items.ToArray();
			_items.Clear();
			foreach (Node node in removed)
			{
				NotifyRemoveNode(node);
				node.Owner = null;
			}
			UpdateNodeCount(oldCount, 0);
		}

		/// <summary>
		/// Called before nodeToExpand is expanded (expanding true) or collapsed.
		/// </summary>
		public virtual void NodetifyBeforeExpand(Node nodeToExpand, bool expanding)
		{
			NodeCollection parent = ParentCollection;
			if (parent != null)
				parent.NodetifyBeforeExpand(nodeToExpand, expanding);
		}

		/// <summary>
		/// Called after nodeToExpand was expanded (expanded true) or collapsed.
		/// </summary>
		public virtual void NodetifyAfterExpand(Node nodeToExpand, bool expanded)
		{
			NodeCollection parent = ParentCollection;
			if (parent != null)
				parent.NodetifyAfterExpand(nodeToExpand, expanded);
		}

		/// <summary>
		/// Called for a node taken out of this collection; its children go with it.
		/// </summary>
		public virtual void NotifyRemoveNode(Node nodeToRemove)
		{
			NodeCollection parent = ParentCollection;
			if (parent != null)
				parent.NotifyRemoveNode(nodeToRemove);
		}

		internal int FieldIndex(string fieldname)
		{
			return GetFieldIndex(fieldname);
		}

		/// <summary>
		/// Called with the number of nodes in this collection before and after a change.
		/// </summary>
		protected virtual void UpdateNodeCount(int oldvalue, int newvalue)
		{
			NodeCollection parent = ParentCollection;
			if (parent != null)
				parent.UpdateNodeCount(oldvalue, newvalue);
		}

		/// <summary>
		/// The index of the column named fieldname, or -1; only the tree knows its columns.
		/// </summary>
		protected virtual int GetFieldIndex(string fieldname)
		{
			NodeCollection parent = ParentCollection;
			return parent != null ? parent.GetFieldIndex(fieldname) : -1;
		}

		/// <summary>
		/// The collection that holds the owner node; null for the top level.
		/// </summary>
		private NodeCollection ParentCollection
		{
			get { return _owner != null ? _owner.Owner : null; }
		}

		public IEnumerator<Node> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

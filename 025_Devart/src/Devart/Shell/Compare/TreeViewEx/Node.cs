namespace Devart.Shell.Compare.TreeViewEx
{
	/// <summary>
	/// One row of a <see cref="TreeListView"/>: a value per column, and child nodes shown under it
	/// while it is expanded.
	/// </summary>
	public class Node
	{
		private readonly NodeCollection _nodes;
		private object[] _data;
		private NodeCollection _owner;
		private bool _expanded;

		/// <param name="fields">The column values, in column order.</param>
		public Node(params object[] fields)
		{
			_data = fields ?? new object[0];
			_nodes = new NodeCollection(this);
		}

		/// <summary>
		/// The collection this node is in; null until the node is added to one.
		/// </summary>
		public NodeCollection Owner
		{
			get { return _owner; }
			internal set { _owner = value; }
		}

		/// <summary>
		/// Null for a top-level node.
		/// </summary>
		public Node Parent
		{
			get { return _owner != null ? _owner.Owner : null; }
		}

		public NodeCollection Nodes
		{
			get { return _nodes; }
		}

		/// <summary>
		/// 0 for a top-level node.
		/// </summary>
		public int Level
		{
			get
			{
				int level = 0;
				for (Node parent = Parent; parent != null; parent = parent.Parent)
					level++;
				return level;
			}
		}

		/// <summary>
		/// The collection holding the node is told before and after the change, and passes it on
		/// up to the tree.
		/// </summary>
		public bool Expanded
		{
			get { return _expanded; }
			set
			{
				if (_expanded == value)
					return;
				if (_owner != null)
					_owner.NodetifyBeforeExpand(this, value);
				_expanded = value;
				if (_owner != null)
					_owner.NodetifyAfterExpand(this, value);
			}
		}

		/// <summary>
		/// The value for the column with this index; null where none was given.
		/// </summary>
		public object this[int index]
		{
			get { return index < _data.Length ? _data[index] : null; }
			set
			{
				if (index >= _data.Length)
					System.Array.Resize(ref _data, index + 1);
				_data[index] = value;
			}
		}

		/// <summary>
		/// The value for the column with this field name; null when the tree has no such column.
		/// </summary>
		public object this[string fieldname]
		{
			get
			{
				int index = _owner != null ? _owner.FieldIndex(fieldname) : -1;
				return index >= 0 ? this[index] : null;
			}
		}
	}
}

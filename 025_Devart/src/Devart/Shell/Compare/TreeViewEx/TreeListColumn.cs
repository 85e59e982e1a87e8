using System.Collections;
using System.Collections.Generic;

namespace Devart.Shell.Compare.TreeViewEx
{
	/// <summary>
	/// A column of a <see cref="TreeListView"/>; it shows the node values at its Index.
	/// </summary>
	public class TreeListColumn
	{
		private readonly string _fieldname;
		private string _caption;
		private int _width;
		private int _index = -1;

		public TreeListColumn(string fieldname, string caption, int width)
		{
			_fieldname = fieldname;
			_caption = caption;
			_width = width;
		}

		public string Fieldname
		{
			get { return _fieldname; }
		}

		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}

		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}

		/// <summary>
		/// The position in the tree's columns; -1 until the column is added.
		/// </summary>
		public int Index
		{
			get { return _index; }
			internal set { _index = value; }
		}
	}

	public class TreeListColumnCollection : IEnumerable<TreeListColumn>
	{
		private readonly List<TreeListColumn> _items = new List<TreeListColumn>();
		private readonly TreeListView _owner;

		public TreeListColumnCollection(TreeListView owner)
		{
			_owner = owner;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public TreeListColumn this[int index]
		{
			get { return _items[index]; }
		}

		/// <summary>
		/// The column with this field name, or null.
		/// </summary>
		public TreeListColumn this[string fieldname]
		{
			get { return _items.Find(c => c.Fieldname == fieldname); }
		}

		public void Add(TreeListColumn column)
		{
			column.Index = _items.Count;
			_items.Add(column);
			_owner.RecalcLayout();
		}

		public IEnumerator<TreeListColumn> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.UI.Tree;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor
{
	/// <summary>
	/// Picks objects of a hierarchy: its tree on the left (children read as a node is expanded), the
	/// objects picked on the right. Adding a node that has children adds its leaves. SelectedObjects
	/// holds, by the path of each object's parent node, a SortedList of the picked nodes by name.
	/// </summary>
	public class ObjectSelectControl : UserControl
	{
		private readonly HierarchyControl tree = new HierarchyControl { Name = "tree", Dock = DockStyle.Fill };
		private readonly ListBox lbSelected = new ListBox { Name = "lbSelected", Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
		private readonly Label lbLeft = new Label { Name = "lbLeft", Dock = DockStyle.Fill, AutoSize = true };
		private readonly Label lbRight = new Label { Name = "lbRight", Dock = DockStyle.Fill, AutoSize = true };
		private readonly Button btAdd = new Button { Name = "btAdd", Width = 40 };
		private readonly Button btRemove = new Button { Name = "btRemove", Width = 40 };
		private readonly Button btRemoveAll = new Button { Name = "btRemoveAll", Width = 40 };
		private readonly TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
		private IDataConnectionHierarchy hierarchy;
		private bool rootsPending;
		private string pathPending;
		private bool showHeader;

		public ObjectSelectControl()
		{
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Anchor = AnchorStyles.None };
			buttons.Controls.AddRange(new Control[] { btAdd, btRemove, btRemoveAll });
			layout.Controls.Add(lbLeft, 0, 0);
			layout.Controls.Add(lbRight, 2, 0);
			layout.Controls.Add(tree, 0, 1);
			layout.Controls.Add(buttons, 1, 1);
			layout.Controls.Add(lbSelected, 2, 1);
			Controls.Add(layout);
			btAdd.Text = GlossaryRes.AddButton;
			btRemove.Text = GlossaryRes.RemoveButton;
			btRemoveAll.Text = GlossaryRes.RemoveAllButton;
			btAdd.Click += (s, e) => AddObjects(tree.SelectedNodes);
			btRemove.Click += (s, e) => RemoveObjects(lbSelected.SelectedItems.Cast<SelectedItem>().ToList());
			btRemoveAll.Click += (s, e) => ClearObjects();
			TreeView view = tree.Controls.OfType<TreeView>().FirstOrDefault();
			if (view != null)
			{
				view.NodeMouseDoubleClick += (s, e) => AddObjects(new[] { e.Node as INode }.Where(n => n != null));
			}
			lbSelected.DoubleClick += (s, e) => RemoveObjects(lbSelected.SelectedItems.Cast<SelectedItem>().ToList());
			ShowHeader = false;
		}

		/// <summary>
		/// Raised before objects are added (their children may be read first), and Unlock after.
		/// </summary>
		public event EventHandler Lock;

		public event EventHandler Unlock;

		public event EventHandler SelectedObjectsChanged;

		public bool ShowHeader
		{
			get => showHeader;
			set => lbLeft.Visible = lbRight.Visible = showHeader = value;
		}

		/// <summary>
		/// Whether the right side shows the objects' full (qualified) names.
		/// </summary>
		public bool UseFullName { get; set; }

		public string LeftText
		{
			get => lbLeft.Text;
			set => lbLeft.Text = value;
		}

		public string RightText
		{
			get => lbRight.Text;
			set => lbRight.Text = value;
		}

		/// <summary>
		/// An object's name as SelectedObjects keys it; its Name when null.
		/// </summary>
		public Func<IDbObject, string> GetObjectNameFunc { get; set; }

		/// <summary>
		/// The objects picked: by their parent node's path, a SortedList of nodes by name.
		/// </summary>
		public Hashtable SelectedObjects { get; } = new Hashtable();

		public int SelectedObjectsCount => SelectedObjects.Values.Cast<SortedList>().Sum(list => list.Count);

		/// <summary>
		/// Shows the hierarchy's roots once it has read them again (it starts that here).
		/// </summary>
		public void InitializeTree(IDataConnectionHierarchy dataConnectionHierarchy)
		{
			if (hierarchy != null)
			{
				hierarchy.RefreshStarted -= HierarchyRefreshStarted;
				hierarchy.Refreshed -= HierarchyRefreshed;
				hierarchy.AsyncError -= HierarchyAsyncError;
			}
			ClearObjects();
			hierarchy = dataConnectionHierarchy;
			hierarchy.RefreshStarted += HierarchyRefreshStarted;
			hierarchy.Refreshed += HierarchyRefreshed;
			hierarchy.AsyncError += HierarchyAsyncError;
			hierarchy.StartRefresh(null);
		}

		public void ClearObjects()
		{
			if (SelectedObjects.Count == 0)
			{
				return;
			}
			SelectedObjects.Clear();
			lbSelected.Items.Clear();
			SelectedObjectsChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Picks just the nodes of the objects (in a folder of their schema's node, of their type and
		/// name), the roots' refresh waited for and the children read on the way; an object with no
		/// node is left out.
		/// </summary>
		public void SelectObjects(IEnumerable<IDbObject> objects)
		{
			StopRefresh(true);
			SelectedObjects.Clear();
			lbSelected.Items.Clear();
			foreach (IDbObject dbObject in objects.ToList())
			{
				INode node = hierarchy.GetChildren(null).Where(n => n.DisplayText == dbObject.Owner).SelectMany(hierarchy.GetChildren).SelectMany(hierarchy.GetChildren)
					.FirstOrDefault(n => n.NodeObject is IDbObject o && o.ObjectType == dbObject.ObjectType && o.Name == dbObject.Name);
				if (node != null)
				{
					AddObject(node);
				}
			}
			SelectedObjectsChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Ends the hierarchy's refresh: waits for it and shows what it read, or cancels it.
		/// </summary>
		public void StopRefresh(bool wait)
		{
			hierarchy?.StopRefresh(wait);
		}

		/// <summary>
		/// Selects and expands the node of the path (display texts from a root, separated by
		/// backslashes), once the roots are shown.
		/// </summary>
		public void ExpandNodeByPath(string path)
		{
			if (rootsPending)
			{
				pathPending = path;
				return;
			}
			tree.ExpandPath(path, true, true, false);
		}

		private void HierarchyRefreshStarted(object sender, NodeEventArgs e)
		{
			if (e.Node == null)
			{
				rootsPending = true;
			}
		}

		private void HierarchyRefreshed(object sender, EventArgs e)
		{
			if (!rootsPending)
			{
				return;
			}
			rootsPending = false;
			tree.SetRoots(() => hierarchy.GetChildren(null).Select(CreateTreeNode).ToList());
			if (pathPending != null)
			{
				string path = pathPending;
				pathPending = null;
				ExpandNodeByPath(path);
			}
		}

		private void HierarchyAsyncError(object sender, HierarchyAsyncErrorEventArgs e)
		{
			rootsPending = false;
			pathPending = null;
			ServiceManager.Messages.ShowError(FindForm(), e.Exception);
		}

		private HierarchyNode CreateTreeNode(INode node)
		{
			bool leaf = node is Node hierarchyNode && hierarchyNode.IsAlwaysLeaf;
			return new HierarchyNode(node.DisplayText, node, leaf ? null : (Func<IEnumerable<HierarchyNode>>)(() => hierarchy.GetChildren(node).Select(CreateTreeNode).ToList()));
		}

		private void AddObjects(IEnumerable<INode> treeNodes)
		{
			var nodes = treeNodes.Select(n => n.NodeObject).OfType<INode>().ToList();
			if (nodes.Count == 0 || hierarchy == null)
			{
				return;
			}
			Lock?.Invoke(this, EventArgs.Empty);
			ServiceManager.Wait.Start();
			bool added = false;
			try
			{
				foreach (INode node in nodes)
				{
					added |= AddObject(node);
				}
			}
			catch (Exception exception)
			{
				ServiceManager.Messages.ShowError(FindForm(), exception);
			}
			finally
			{
				ServiceManager.Wait.Stop();
				Unlock?.Invoke(this, EventArgs.Empty);
			}
			if (added)
			{
				SelectedObjectsChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		private bool AddObject(INode node)
		{
			if (!(node is Node hierarchyNode) || !hierarchyNode.IsAlwaysLeaf)
			{
				bool added = false;
				foreach (INode child in hierarchy.GetChildren(node))
				{
					added |= AddObject(child);
				}
				return added;
			}
			string group = hierarchyNode.Parent?.Path ?? string.Empty;
			if (!(SelectedObjects[group] is SortedList list))
			{
				SelectedObjects[group] = list = new SortedList();
			}
			string name = GetObjectName(node);
			if (list.ContainsKey(name))
			{
				return false;
			}
			list.Add(name, node);
			string text = UseFullName && node.NodeObject is IDbObject dbObject ? dbObject.FullName : name;
			lbSelected.Items.Add(new SelectedItem { Group = group, Name = name, Text = text });
			return true;
		}

		private void RemoveObjects(IList<SelectedItem> items)
		{
			if (items.Count == 0)
			{
				return;
			}
			foreach (SelectedItem item in items)
			{
				if (SelectedObjects[item.Group] is SortedList list)
				{
					list.Remove(item.Name);
					if (list.Count == 0)
					{
						SelectedObjects.Remove(item.Group);
					}
				}
				lbSelected.Items.Remove(item);
			}
			SelectedObjectsChanged?.Invoke(this, EventArgs.Empty);
		}

		private string GetObjectName(INode node)
		{
			if (node.NodeObject is IDbObject dbObject)
			{
				return GetObjectNameFunc != null ? GetObjectNameFunc(dbObject) : dbObject.Name;
			}
			return node.DisplayText;
		}

		private class SelectedItem
		{
			public string Group;
			public string Name;
			public string Text;

			public override string ToString() => Text;
		}
	}
}

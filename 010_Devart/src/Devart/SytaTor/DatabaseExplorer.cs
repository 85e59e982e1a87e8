using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor
{
	/// <summary>
	/// The Database Explorer tool window: the user's connections, their schemas, a folder per
	/// object type and the objects, read from the data dictionary when a node is first expanded.
	/// Its context menu holds the commands whose handlers take the selected node's tag (the
	/// IDataConnection, or an ExplorerItem below it).
	/// </summary>
	[ToolWindow(Id = "3B0E9F4C-6D2A-4C8E-A7F1-5E9D2C4B8A10", Name = "Database Explorer")]
	public class DatabaseExplorer : UserControl
	{
		private static readonly (string Text, string ObjectType)[] Folders =
		{
			("Tables", "TABLE"), ("Views", "VIEW"), ("Materialized Views", "MATERIALIZED VIEW"), ("Procedures", "PROCEDURE"),
			("Functions", "FUNCTION"), ("Packages", "PACKAGE"), ("Triggers", "TRIGGER"), ("Sequences", "SEQUENCE"),
			("Synonyms", "SYNONYM"), ("Types", "TYPE"), ("Indexes", "INDEX")
		};

		private static readonly object Unread = new object();

		private readonly IDataConnectionService _connections = ServiceManager.GetService<IDataConnectionService>();
		private readonly ExplorerService _explorer = (ExplorerService)ServiceManager.GetService<IExplorerService>();
		private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, ContextMenuStrip = new ContextMenuStrip() };

		public DatabaseExplorer()
		{
			_tree.BeforeExpand += (s, e) => e.Cancel = !ReadChildren(e.Node);
			_tree.AfterSelect += (s, e) => _explorer.CurrentConnection = e.Node.Tag as IDataConnection ?? (e.Node.Tag as ExplorerItem)?.Connection;
			// The right button selects its node before the menu opens (under Mono NodeMouseClick comes after Opening).
			_tree.MouseDown += (s, e) => { if (e.Button == MouseButtons.Right && _tree.GetNodeAt(e.Location) is TreeNode node) _tree.SelectedNode = node; };
			_tree.ContextMenuStrip.Opening += OnContextMenuOpening;
			Controls.Add(_tree);
			_connections.Changed += OnConnectionsChanged;
			_explorer.SelectRequested += Select;
			_explorer.ExpandRequested += Expand;
			_explorer.RefreshRequested += Refresh;
			OnConnectionsChanged(null, null);
		}

		private void Expand(IDataConnection connection)
		{
			_tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag == connection)?.Expand();
		}

		/// <summary>
		/// The connection's node forgets its children; an expanded one reads them again.
		/// </summary>
		private void Refresh(IDataConnection connection)
		{
			TreeNode node = _tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag == connection);
			if (node == null)
				return;
			bool expanded = node.IsExpanded;
			node.Collapse();
			node.Nodes.Clear();
			node.Nodes.Add(new TreeNode("...") { Tag = Unread });
			if (expanded)
				node.Expand();
		}

		/// <summary>
		/// Selects the item's node: below its connection's, its schema's, its folder's and its own,
		/// reading them as needed; the explorer comes forward.
		/// </summary>
		private void Select(ExplorerItem item)
		{
			TreeNode node = _tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag == item.Connection);
			var steps = new List<Func<ExplorerItem, bool>> { i => i.Owner == item.Owner };
			if (item.ObjectType != null)
				steps.Add(i => i.ObjectType == item.ObjectType);
			if (item.Name != null)
				steps.Add(i => i.Name == item.Name);
			foreach (Func<ExplorerItem, bool> step in steps)
			{
				if (node == null)
					return;
				node.Expand();
				node = node.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag is ExplorerItem child && step(child));
			}
			if (node == null)
				return;
			_tree.SelectedNode = node;
			ServiceManager.ToolWindows.Show(new Guid(GetType().GetCustomAttribute<ToolWindowAttribute>().Id));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_connections.Changed -= OnConnectionsChanged;
				_explorer.SelectRequested -= Select;
				_explorer.ExpandRequested -= Expand;
				_explorer.RefreshRequested -= Refresh;
			}
			base.Dispose(disposing);
		}

		private void OnConnectionsChanged(object sender, EventArgs e)
		{
			foreach (IDataConnection connection in _connections)
			{
				if (!_tree.Nodes.Cast<TreeNode>().Any(n => n.Tag == connection))
					_tree.Nodes.Add(CreateNode(connection.Name, connection, true));
			}
		}

		private static TreeNode CreateNode(string text, object tag, bool expandable)
		{
			var node = new TreeNode(text) { Tag = tag };
			if (expandable)
				node.Nodes.Add(new TreeNode("...") { Tag = Unread });
			return node;
		}

		/// <summary>
		/// False when the children could not be read; the error is shown and the node stays unread.
		/// </summary>
		private bool ReadChildren(TreeNode node)
		{
			if (node.Nodes.Count != 1 || node.Nodes[0].Tag != Unread)
				return true;
			try
			{
				node.Nodes.Clear();
				if (node.Tag is IDataConnection connection)
				{
					QueryHelper.ExecuteReader(connection.ConnectionSupport, "SELECT USERNAME FROM ALL_USERS ORDER BY USERNAME", reader =>
					{
						while (reader.Read())
							node.Nodes.Add(CreateNode(reader.GetString(0), new ExplorerDatabase { Connection = connection, Owner = reader.GetString(0) }, true));
					}, null);
				}
				else if (node.Tag is ExplorerItem item && item.ObjectType == null)
				{
					foreach (var (text, objectType) in Folders)
						node.Nodes.Add(CreateNode(text, new ExplorerFolder { Connection = item.Connection, Owner = item.Owner, ObjectType = objectType }, true));
				}
				else if (node.Tag is ExplorerItem folder)
				{
					QueryHelper.ExecuteReader(folder.Connection.ConnectionSupport,
						"SELECT OBJECT_NAME FROM ALL_OBJECTS WHERE OWNER = :owner AND OBJECT_TYPE = :type ORDER BY OBJECT_NAME", reader =>
					{
						while (reader.Read())
							node.Nodes.Add(CreateNode(reader.GetString(0), new ExplorerItem { Connection = folder.Connection, Owner = folder.Owner, ObjectType = folder.ObjectType, Name = reader.GetString(0) }, false));
					}, null, ("owner", folder.Owner), ("type", folder.ObjectType));
				}
				return true;
			}
			catch (Exception ex)
			{
				node.Nodes.Clear();
				node.Nodes.Add(new TreeNode("...") { Tag = Unread });
				ServiceManager.HandleException(this, ex);
				return false;
			}
		}

		private void OnContextMenuOpening(object sender, CancelEventArgs e)
		{
			object instance = _tree.SelectedNode?.Tag;
			IPopupProvider popup = ((IPopupService)ServiceManager.CommandBars).GetPopupProvider(instance?.GetType());
			ToolStripItemCollection items = _tree.ContextMenuStrip.Items;
			items.Clear();
			// The menus' commands stay there; the others apply to the node when their handler leaves
			// them visible.
			foreach (CommandInfo info in popup.GetPopupCommands(instance, null))
			{
				ICommand command = info.Command;
				items.Add(new ToolStripMenuItem(string.IsNullOrEmpty(command.Text) ? command.Name : command.Text, null, (s, a) => ((ICommandTarget)popup).InvokeCommand(command, instance)) { Enabled = command.Enabled });
			}
			e.Cancel = items.Count == 0;
		}
	}

	/// <summary>
	/// A Database Explorer node below a connection: a schema (Owner), its folder of one object type
	/// (ObjectType, as ALL_OBJECTS names it), or an object (Name).
	/// </summary>
	public class ExplorerItem : IDbObject, IConnectionProvider
	{
		public IDataConnection Connection { get; set; }
		public string Owner { get; set; }
		public string ObjectType { get; set; }
		public virtual string Name { get; set; }
		public IDataConnectionSupport ConnectionSupport => Connection.ConnectionSupport;
		string IDbObject.ObjectType => ToItemType(ObjectType);
		IDbObjectModel IDbObject.ModelInfo => null;
		string IDbObject.FullName => Owner == null ? Name : Owner + "." + Name;
		IServerInformation IDbObject.ServerInformation => ConnectionSupport.ServerInformation;
		string IDbObject.GetDdlText(ISchemaComparisonOptions options) => DbObjects.Oracle.OracleMetadata.GetDdl(ConnectionSupport, ((IDbObject)this).ObjectType, Owner, Name);

		/// <summary>
		/// The object nodes' name of an ALL_OBJECTS type: "PACKAGE BODY" gives "PackageBody", "TYPE" gives "ObjectType".
		/// </summary>
		internal static string ToItemType(string objectType) => objectType == null ? "Database" : objectType == "TYPE" ? "ObjectType" : string.Concat(objectType.Split(' ').Select(w => w.Substring(0, 1) + w.Substring(1).ToLowerInvariant()));
	}

	/// <summary>
	/// A schema node: the database of that name.
	/// </summary>
	public class ExplorerDatabase : ExplorerItem, IDatabase
	{
		public override string Name => Owner;
	}

	/// <summary>
	/// A folder node: its items' type as the object nodes name it ("PACKAGE" gives "Package", "TYPE"
	/// gives "ObjectType").
	/// </summary>
	public class ExplorerFolder : ExplorerItem, IDbObjectCollection
	{
		public IDbObject OwnerObject => new ExplorerDatabase { Connection = Connection, Owner = Owner };

		public string ItemType => ToItemType(ObjectType);

		IServerInformation IDbObjectCollection.ServerInformation => ConnectionSupport.ServerInformation;
	}

	internal class ExplorerService : IExplorerService
	{
		public IDataConnection CurrentConnection { get; set; }

		public event Action<ExplorerItem> SelectRequested;

		public event Action<IDataConnection> ExpandRequested;

		public event Action<IDataConnection> RefreshRequested;

		public void Select(IDbObject dbObject) => SelectRequested?.Invoke((ExplorerItem)dbObject);

		public IHierarchy GetHierarchy(IDataConnection connection) => new ExplorerHierarchy(this, connection);

		public void Expand(IDataConnection connection) => ExpandRequested?.Invoke(connection);

		public void Refresh(IDataConnection connection) => RefreshRequested?.Invoke(connection);
	}
}

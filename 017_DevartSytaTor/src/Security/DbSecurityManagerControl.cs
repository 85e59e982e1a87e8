/*
 * Builds the security manager window: a toolbar, a tree of the connection's folders on the left
 * and a detail panel on the right. UpdateManager resolves the security object, roots the tree at
 * its collections and opens the connected user. Selecting a node then shows a per-type cached
 * editor for an object, or a viewer for a folder when a derived class allows it. Mode and
 * CurrentEditorControl track the detail panel, and Delete, Apply and Script act on the first
 * selected node or the current editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.UI.Tree;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// The security manager's tool window: a tree of the connection's users, roles and profiles;
	/// a folder shows its summary viewer, an object its editor. Create (its menu lists the types),
	/// Delete, Apply (runs the editor's statements), Script (opens them in a SQL document) and
	/// Refresh act on the tree's selection.
	/// </summary>
	public abstract class DbSecurityManagerControl : ToolWindowControl
	{
		protected const int SpacerWidth = 6;
		protected readonly BarManager BarManager = new BarManager();
		protected readonly PopupMenu pmNewObject = new PopupMenu();
		protected readonly DropDownButton btnCreate = new DropDownButton { Left = SpacerWidth, Top = 4 };
		protected readonly SimpleButton btnDelete = new SimpleButton { Top = 4 };
		protected readonly SimpleButton btnApply = new SimpleButton();
		protected readonly SimpleButton btnScript = new SimpleButton();
		protected readonly SimpleButton btnRefresh = new SimpleButton();
		/// <summary>
		/// The tree takes the left panel, 220 px wide at start; the detail panel and its header
		/// take the right.
		/// </summary>
		protected readonly SplitContainerControl splitterSecurity = new SplitContainerControl { Dock = DockStyle.Fill, SplitterPosition = 220 };
		protected readonly Control hierarchyControl = new HierarchyControl { Dock = DockStyle.Fill };
		protected readonly LabelControl lbEditor = new LabelControl { Left = SpacerWidth, Top = 6 };
		protected readonly LabelControl lbTarget = new LabelControl { Top = 6 };
		private readonly Panel pnDetail = new Panel { Dock = DockStyle.Fill };
		/// <summary>
		/// One editor per object type, reused for every object of that type and dropped on each
		/// UpdateManager.
		/// </summary>
		private readonly Dictionary<string, IDbSecurityEditor> editors = new Dictionary<string, IDbSecurityEditor>();
		private readonly Dictionary<string, IDbObjectCollectionViewer> viewers = new Dictionary<string, IDbObjectCollectionViewer>();
		/// <summary>
		/// Null until UpdateManager succeeds; AddNewObject does nothing before then.
		/// </summary>
		private ISecurityObject securityObject;

		protected DbSecurityManagerControl(IIocContainer container, Guid provider)
		{
			IocContainer = container;
			ProviderId = provider;
			pmNewObject.Manager = BarManager;
			btnCreate.DropDownControl = pmNewObject;
			btnCreate.Text = SR.CreateNewUser;
			btnCreate.Click += (sender, e) => CreateClicked();
			// Whenever the Create text changes, the button is fitted to it plus 6 px and Delete is
			// moved 6 px past its right edge.
			btnCreate.TextChanged += (sender, e) =>
			{
				btnCreate.Width = btnCreate.CalcBestSize().Width + SpacerWidth;
				btnDelete.Left = btnCreate.Right + SpacerWidth;
			};
			btnDelete.Text = SR.DeleteObject;
			btnDelete.Click += (sender, e) => DeleteSelected();
			btnApply.Text = SR.ApplyChanges;
			btnApply.Click += (sender, e) => Apply();
			btnScript.Text = SR.ShowScript;
			btnScript.Click += (sender, e) => ShowScript();
			btnRefresh.Text = SR.RefreshSecurity;
			btnRefresh.Click += (sender, e) => UpdateManager();
			// The right-docked flow panel keeps Refresh, Script and Apply together at the
			// toolbar's right end, in that order.
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, Controls = { btnRefresh, btnScript, btnApply } };
			var toolbar = new Panel { Dock = DockStyle.Top, Height = btnCreate.Height + 8, Controls = { btnCreate, btnDelete, buttons } };
			var header = new Panel { Dock = DockStyle.Top, Height = 24, Controls = { lbEditor, lbTarget } };
			splitterSecurity.Panel1.Controls.Add(hierarchyControl);
			// pnDetail is added before the header, and the splitter before the toolbar, because
			// docking is laid out from the last-added control back. The top-docked header and
			// toolbar claim their strips first, and the fill controls take the rest.
			splitterSecurity.Panel2.Controls.Add(pnDetail);
			splitterSecurity.Panel2.Controls.Add(header);
			Controls.Add(splitterSecurity);
			Controls.Add(toolbar);
			Hierarchy.SelectionChanged += (sender, e) => OnSelectionChanged();
			Hierarchy.NodeDeleted += (sender, e) => OnNodeDeleted(e.Value);
		}

		public string HelpKeyword { get; set; }

		public IIocContainer IocContainer { get; }

		public Guid ProviderId { get; }

		public IDataConnectionSupport ConnectionSupport { get; set; }

		public DbSecurityManagerModes Mode { get; private set; }

		public IDbSecurityEditor CurrentEditorControl { get; private set; }

		private HierarchyControl Hierarchy => (HierarchyControl)hierarchyControl;

		protected abstract DbPrincipal ConnectionCurrentUser { get; }

		protected virtual bool ShowViewerForCollection => false;

		/// <summary>
		/// Reads the connection's principals again and opens the connected user, if listed.
		/// </summary>
		public void UpdateManager()
		{
			// The detail is cleared first, so no discarded editor stays on screen.
			ShowDetail(null);
			editors.Clear();
			if (ConnectionSupport == null)
			{
				Hierarchy.SetRoots(Enumerable.Empty<HierarchyNode>);
				return;
			}
			try
			{
				if (!ConnectionSupport.IsOpen)
				{
					ConnectionSupport.Open();
				}
				// The cast throws if the manager returns another type. Like any failure below it,
				// this is reported by the catch, and the tree keeps whatever the earlier steps
				// left.
				securityObject = (ISecurityObject)IocContainer.Resolve<ISecurityManager>().GetSecurityObject(ConnectionSupport);
				securityObject.Refresh();
				Hierarchy.SetProperty("SecurityObject", securityObject);
				// Roots are given as a factory; each collection becomes a folder whose children
				// come from CreateFolderNode's delegate.
				Hierarchy.SetRoots(() => securityObject.Collections.Select(CreateFolderNode).ToList());
				// For a connected user named APP, the path is the Users folder text, a backslash,
				// then APP. If no such node is found, the Users folder itself is opened instead.
				INode user = Hierarchy.ExpandPath(GlossaryRes.Users + "\\" + ConnectionCurrentUser.Name, true, false, false);
				if (user == null)
				{
					Hierarchy.ExpandPath(GlossaryRes.Users, true, true, true);
				}
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(this, exception);
			}
		}

		/// <summary>
		/// Adds a new object of the type to its folder and opens it.
		/// </summary>
		public void AddNewObject(string objectType)
		{
			if (securityObject == null)
			{
				return;
			}
			var dbObject = (DbObject)securityObject.CreateObject(objectType);
			DbObjectCollection collection = securityObject.Collections.First(c => c.ItemType == objectType);
			var folder = (HierarchyNode)Hierarchy.ExpandPath(GetFolderText(collection), false, true, true);
			// The new node is captioned with the Create button's current text until Apply renames
			// it to the object's name.
			var node = new HierarchyNode(btnCreate.Text, dbObject, null);
			folder.Nodes.Add(node);
			Hierarchy.Select(node);
		}

		protected virtual void CreateClicked()
		{
		}

		protected abstract IDbSecurityEditor CreateSecurityEditor(string objectType);

		protected abstract IDbObjectCollectionViewer CreateCollectionViewer(string objectType);

		/// <summary>
		/// Puts the target label after the editor label.
		/// </summary>
		protected virtual void UpdateDetailLabelTextInternal(bool refresh)
		{
			lbTarget.Left = lbEditor.Right + SpacerWidth;
		}

		/// <summary>
		/// A node's object is gone: its editor is closed.
		/// </summary>
		protected virtual void OnNodeDeleted(INode node)
		{
			// Objects are compared by reference, so only the very object being edited closes the
			// editor.
			if (CurrentEditorControl != null && CurrentEditorControl.DbObjectEditor.GetDbObject() == node.NodeObject)
			{
				ShowDetail(null);
			}
		}

		private HierarchyNode CreateFolderNode(DbObjectCollection collection)
		{
			// The delegate refreshes the collection and rebuilds its children each time it is
			// invoked. Object nodes get no loader and so have no children.
			return new HierarchyNode(GetFolderText(collection), collection, () =>
			{
				collection.Refresh();
				collection.CreateChildren();
				return collection.Cast<IDbObject>().Select(o => new HierarchyNode(o.Name, o, null)).ToList();
			});
		}

		private static string GetFolderText(IDbObjectCollection collection)
		{
			// Maps the known item types to glossary folder names, and any other type is shown by
			// its raw type string. AddNewObject finds folders by this same text.
			switch (collection.ItemType)
			{
				case "User":
					return GlossaryRes.Users;
				case "DatabaseRole":
					return GlossaryRes.Roles;
				case "Profile":
					return GlossaryRes.Profiles;
				default:
					return collection.ItemType;
			}
		}

		private void OnSelectionChanged()
		{
			IList<INode> nodes = Hierarchy.SelectedNodes;
			// Only the first selected node counts; an empty selection clears the detail.
			object nodeObject = nodes.Count > 0 ? nodes[0].NodeObject : null;
			try
			{
				if (nodeObject is DbObject dbObject)
				{
					if (!editors.TryGetValue(dbObject.ObjectType, out IDbSecurityEditor editor))
					{
						editor = CreateSecurityEditor(dbObject.ObjectType);
						editor.Hierarchy = Hierarchy;
						editors[dbObject.ObjectType] = editor;
					}
					// Mode and the current editor are set, and the editor is shown, before
					// LoadObject fills it.
					Mode = DbSecurityManagerModes.SingleEditing;
					CurrentEditorControl = editor;
					ShowDetail((Control)editor);
					editor.LoadObject(dbObject);
				}
				else if (nodeObject is IDbObjectCollection collection && ShowViewerForCollection)
				{
					if (!viewers.TryGetValue(collection.ItemType, out IDbObjectCollectionViewer viewer))
					{
						viewer = CreateCollectionViewer(collection.ItemType);
						viewers[collection.ItemType] = viewer;
					}
					Mode = DbSecurityManagerModes.ViewOperations;
					ShowDetail((Control)viewer);
					viewer.Reload(collection);
				}
				else
				{
					ShowDetail(null);
				}
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(this, exception);
			}
			// Runs even after a reported failure.
			UpdateDetailLabelTextInternal(false);
		}

		private void ShowDetail(Control control)
		{
			if (control == null)
			{
				Mode = DbSecurityManagerModes.None;
				CurrentEditorControl = null;
			}
			// Showing the control that is already displayed leaves the panel untouched instead of
			// removing and re-adding it.
			if (pnDetail.Controls.Count == 1 && pnDetail.Controls[0] == control)
			{
				return;
			}
			pnDetail.Controls.Clear();
			if (control != null)
			{
				control.Dock = DockStyle.Fill;
				pnDetail.Controls.Add(control);
			}
		}

		private void DeleteSelected()
		{
			IList<INode> nodes = Hierarchy.SelectedNodes;
			// Only the first selected node is deleted, only if it holds a DbObject, and only after
			// the user confirms.
			if (nodes.Count == 0 || !(nodes[0].NodeObject is DbObject dbObject)
				|| !ServiceManager.Messages.AskQuestion(this, string.Format(SR.DeleteObjectQuestion, dbObject.Name), ServiceManager.Messages.DefaultCaption))
			{
				return;
			}
			try
			{
				// An object never created on the server has nothing to drop, so only its node is
				// removed.
				if (!dbObject.IsNotCreated)
				{
					securityObject.Execute(new[] { dbObject.GetDropStatement() });
				}
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(this, exception);
				return;
			}
			nodes[0].OnDelete(true);
		}

		/// <summary>
		/// Runs the editor's changes; a new object's node takes its name.
		/// </summary>
		private void Apply()
		{
			if (CurrentEditorControl != null && CurrentEditorControl.DbObjectEditor.ApplyChanges() && Hierarchy.SelectedNodes.FirstOrDefault() is HierarchyNode node)
			{
				node.Text = ((IDbObject)node.NodeObject).Name;
				UpdateDetailLabelTextInternal(true);
			}
		}

		private void ShowScript()
		{
			if (CurrentEditorControl == null)
			{
				return;
			}
			// The script is the editor's pending alter text, opened in a new SQL document on this
			// connection.
			string text = CurrentEditorControl.DbObjectEditor.GetCurrentAlterText(false);
			SqlDocumentModule.OpenDocument(SqlDocumentModule.NewDocumentName(), ConnectionSupport.DataConnection).Script = text;
		}
	}
}

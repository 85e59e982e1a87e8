using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.UI.Tree;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// Object privileges: a tree of the schemas' objects (and their columns) and, for the object
	/// chosen, a grid of the privileges it takes with checks for the grant and the grant option.
	/// The checks edit the principal's ObjectPrivileges.
	/// </summary>
	public class DbObjectPrivilegeEditorPage : SecurityEditorPage
	{
		protected readonly HierarchyControl hierarchy = new HierarchyControl { Dock = DockStyle.Fill };
		protected LabelControl lbUsers = new LabelControl { Dock = DockStyle.Top };
		protected GridControl dgPrivileges = new GridControl { Dock = DockStyle.Fill };
		protected CheckColumnGridView dgPrivilegesView = new CheckColumnGridView();
		protected DataTable dtPrivileges = new DataTable();
		protected RepositoryItemCheckEdit chkSelectOption = new RepositoryItemCheckEdit();
		protected int columnGrantOptionIndex = 2;
		protected PrivilegeCollection privileges;
		private bool gridInitialized;

		public DbObjectPrivilegeEditorPage()
		{
			dtPrivileges.Columns.Add(new DataColumn("Name", typeof(string)) { Caption = DbStringsRes.SecurityPrivilegeColumn });
			dtPrivileges.Columns.Add(new DataColumn("Grant", typeof(ICheckable)) { Caption = DbStringsRes.SecurityGrantColumn });
			dtPrivileges.Columns.Add(new DataColumn("GrantOption", typeof(ICheckable)) { Caption = DbStringsRes.SecurityGrantOptionColumn });
			dgPrivileges.MainView = dgPrivilegesView;
			var split = new SplitContainer { Size = new System.Drawing.Size(600, 400), SplitterDistance = 200, FixedPanel = FixedPanel.Panel1, Dock = DockStyle.Fill };
			split.Panel1.Controls.Add(hierarchy);
			split.Panel1.Controls.Add(lbUsers);
			split.Panel2.Controls.Add(dgPrivileges);
			Controls.Add(split);
			hierarchy.SelectionChanged += (sender, e) => ShowSelectedObject();
		}

		/// <summary>
		/// Selects the object in the tree and shows its privileges.
		/// </summary>
		public void ShowObject(IDbObject dbObject)
		{
			hierarchy.ExpandPath(dbObject.FullName.Replace('.', '\\'), true, true, false);
		}

		protected override void LoadToControlsInternal(DbObject dbObject)
		{
			base.LoadToControlsInternal(dbObject);
			privileges = (dbObject as DbPrincipal)?.ObjectPrivileges;
			if (!gridInitialized)
			{
				gridInitialized = true;
				dgPrivileges.DataSource = dtPrivileges;
				InitGrid();
				ISecurityObject securityObject = (ISecurityObject)Hierarchy.GetProperty("SecurityObject");
				hierarchy.SetRoots(() => securityObject.GetSchemaNames().Select(schema =>
					new HierarchyNode(schema, null, () => securityObject.GetSchemaObjects(schema).Select(o => CreateNode(securityObject, o)))));
			}
			ShowSelectedObject();
		}

		/// <summary>
		/// The grid's captions and checks; the grant option is the column at columnGrantOptionIndex.
		/// </summary>
		protected virtual void InitGrid()
		{
			for (int i = 0; i < dtPrivileges.Columns.Count; i++)
			{
				dgPrivilegesView.Columns[i].Caption = dtPrivileges.Columns[i].Caption;
			}
			for (int i = 1; i < dtPrivileges.Columns.Count; i++)
			{
				dgPrivilegesView.Columns[i].ColumnEdit = chkSelectOption;
				dgPrivilegesView.AddCheckColumn(dgPrivilegesView.Columns[i]);
			}
		}

		/// <summary>
		/// The principal's grant of that privilege on the object, else one not granted yet.
		/// </summary>
		protected virtual Privilege CreatePrivilege(string privilegeName, string group, IDbObject dbObject, bool groupPrivilege)
		{
			int index = privileges.IndexOf(privilegeName, dbObject);
			return index < 0 ? new Privilege(privilegeName, group, dbObject, false) : privileges[index];
		}

		/// <summary>
		/// The privileges an object of the type takes (for a column, its owner's type decides);
		/// null for none.
		/// </summary>
		protected virtual ICollection<string> GetAvailablePrivileges(string objectType, string ownerObjectType)
		{
			return null;
		}

		private HierarchyNode CreateNode(ISecurityObject securityObject, DbObjectReference dbObject)
		{
			bool hasColumns = GetAvailablePrivileges("Column", dbObject.ObjectType) != null;
			return new HierarchyNode(dbObject.Name, dbObject, hasColumns
				? () => securityObject.GetColumns(dbObject).Select(c => new HierarchyNode(c.Column, c, null))
				: (System.Func<IEnumerable<HierarchyNode>>)null);
		}

		private void ShowSelectedObject()
		{
			dtPrivileges.Rows.Clear();
			IList<INode> selected = hierarchy.SelectedNodes;
			var dbObject = selected.Count > 0 ? selected[0].NodeObject as DbObjectReference : null;
			if (dbObject != null && privileges != null)
			{
				foreach (string name in GetAvailablePrivileges(dbObject.ObjectType, dbObject.OwnerObjectType) ?? new string[0])
				{
					Privilege privilege = CreatePrivilege(name, string.Empty, dbObject, LocalObject is DbPrincipalGroup);
					dtPrivileges.Rows.Add(name, new PrivilegeView(privilege, privileges), new PrivilegeAdminView(privilege, privileges));
				}
			}
			dtPrivileges.AcceptChanges();
			dgPrivileges.RefreshDataSource();
			for (int i = 1; i < dgPrivilegesView.Columns.Count; i++)
			{
				dgPrivilegesView.UpdateCheckStates(dgPrivilegesView.Columns[i]);
			}
		}
	}
}

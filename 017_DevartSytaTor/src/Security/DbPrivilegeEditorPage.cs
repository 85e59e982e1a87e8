/*
 * Shows a principal's privileges as grid rows with a Grant and an Admin check, and lets those
 * checks change the principal's privilege collection. Each load first picks the collection through
 * OnPrivilegeGroupChanged. It then builds one row for each name in allPrivileges that
 * PrivilegeExists accepts, pairing the principal's existing grant, or a new ungranted one, with an
 * admin view over the same collection. Derived classes may override the row, filter and collection
 * hooks; the header group checks are kept in step after loads and toggles.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using Devart.Shell.Controls;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// A grid of privileges (allPrivileges, those PrivilegeExists lets in) with a check for the
	/// grant and one for the admin option; the checks edit the principal's collection
	/// (privileges, its system privileges unless OnPrivilegeGroupChanged says otherwise).
	/// </summary>
	public class DbPrivilegeEditorPage : SecurityEditorPage
	{
		/// <summary>
		/// Candidate names in display order; while this is null the grid stays empty.
		/// </summary>
		protected List<string> allPrivileges;
		protected PrivilegeCollection privileges;
		protected GridControl dgPrivileges = new GridControl { Dock = DockStyle.Fill };
		protected CheckColumnGridView dgPrivilegesView = new CheckColumnGridView();
		protected DataTable dtPrivileges = new DataTable();
		protected RepositoryItemCheckEdit chkSelectOption = new RepositoryItemCheckEdit();
		protected DataColumn colName = new DataColumn("Name", typeof(string)) { Caption = DbStringsRes.SecurityPrivilegeColumn };
		protected DataColumn colGrant = new DataColumn("Grant", typeof(ICheckable)) { Caption = DbStringsRes.SecurityGrantColumn };
		protected DataColumn colAdmin = new DataColumn("Admin", typeof(ICheckable)) { Caption = DbStringsRes.SecurityAdminColumn };
		/// <summary>
		/// InitGrid runs once only, on the first load rather than in the constructor.
		/// </summary>
		private bool gridInitialized;

		public DbPrivilegeEditorPage()
		{
			dtPrivileges.Columns.AddRange(new[] { colName, colGrant, colAdmin });
			dgPrivileges.MainView = dgPrivilegesView;
			dgPrivilegesView.GroupCheckToggled += DgPrivilegesView_GroupCheckToggled;
			Controls.Add(dgPrivileges);
		}

		protected override void LoadToControlsInternal(DbObject dbObject)
		{
			base.LoadToControlsInternal(dbObject);
			if (!gridInitialized)
			{
				gridInitialized = true;
				InitGrid();
			}
			// Must run before the rows are built, since CreatePrivilege and GetPrivilegeRow both
			// read privileges.
			OnPrivilegeGroupChanged();
			dtPrivileges.Rows.Clear();
			if (privileges != null && allPrivileges != null)
			{
				foreach (string name in allPrivileges)
				{
					if (PrivilegeExists(name))
					{
						dtPrivileges.Rows.Add(GetPrivilegeRow(CreatePrivilege(name), false));
					}
				}
			}
			// Marks the freshly loaded rows as unchanged.
			dtPrivileges.AcceptChanges();
			dgPrivileges.RefreshDataSource();
			// Every ICheckable column's header check is recomputed from the loaded rows.
			foreach (DataColumn column in dtPrivileges.Columns)
			{
				if (column.DataType == typeof(ICheckable))
				{
					dgPrivilegesView.UpdateCheckStates(dgPrivilegesView.Columns[column.ColumnName]);
				}
			}
		}

		/// <summary>
		/// Binds the table; the name column is read-only, the grant and admin columns are checks.
		/// </summary>
		protected virtual void InitGrid()
		{
			dgPrivileges.DataSource = dtPrivileges;
			foreach (DataColumn column in dtPrivileges.Columns)
			{
				dgPrivilegesView.Columns[column.ColumnName].Caption = column.Caption;
			}
			dgPrivilegesView.Columns[colGrant.ColumnName].ColumnEdit = chkSelectOption;
			dgPrivilegesView.AddCheckColumn(dgPrivilegesView.Columns[colGrant.ColumnName]);
			dgPrivilegesView.Columns[colAdmin.ColumnName].ColumnEdit = chkSelectOption;
			dgPrivilegesView.AddCheckColumn(dgPrivilegesView.Columns[colAdmin.ColumnName]);
		}

		protected virtual void OnPrivilegeGroupChanged()
		{
			// Null when the object is not a DbPrincipal, which leaves the grid empty.
			privileges = (LocalObject as DbPrincipal)?.SystemPrivileges;
		}

		protected virtual object[] GetPrivilegeRow(PrivilegeView priv, bool shortName)
		{
			return new object[] { priv.Privilege.Name, priv, new PrivilegeAdminView(priv.Privilege, privileges) };
		}

		/// <summary>
		/// The principal's grant of that name, else a privilege not granted yet.
		/// </summary>
		protected virtual PrivilegeView CreatePrivilege(string name)
		{
			// Lookup is by name. A name with no grant yields an ungranted Privilege with an empty
			// second argument, and both views share the principal's collection.
			int index = privileges.IndexOf(name);
			return new PrivilegeView(index < 0 ? new Privilege(name, string.Empty, false) : privileges[index], privileges);
		}

		protected virtual bool PrivilegeExists(string name)
		{
			return true;
		}

		protected virtual void DgPrivilegesView_GroupCheckToggled(object sender, GroupCheckToggledEventArgs e)
		{
			// A group toggle can change many rows, so both header states are recomputed and the
			// page is marked changed.
			dgPrivilegesView.UpdateCheckStates(dgPrivilegesView.Columns[colGrant.ColumnName]);
			dgPrivilegesView.UpdateCheckStates(dgPrivilegesView.Columns[colAdmin.ColumnName]);
			WasChanged = true;
		}
	}
}

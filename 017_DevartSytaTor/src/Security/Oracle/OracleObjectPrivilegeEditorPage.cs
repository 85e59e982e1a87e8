/*
 * Provides the Oracle page for granting and revoking privileges on database objects. The
 * constructor builds the layout and then swaps in a localized caption. The base grid calls
 * `GetAvailablePrivileges` to learn which privilege names each object type offers, and these come
 * straight from the `OraclePrivileges` arrays. `InitGrid` ties the grant-option column and cell
 * focus to whether the edited object is an `OracleUser`. `RemoveNode` deletes a node found by path
 * in the hierarchy and then refreshes it.
 */
using System.Collections.Generic;

using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Security;

using Devart.Shell;
namespace Devart.SytaTor.Security.Oracle
{
	public class OracleObjectPrivilegeEditorPage : DbObjectPrivilegeEditorPage
	{
		private System.ComponentModel.IContainer components;

		public OracleObjectPrivilegeEditorPage()
		{
			InitializeComponent();
			Localize();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void RemoveNode(string path)
		{
			// If the path resolves to no node, nothing is deleted and no refresh starts.
			INode node = hierarchy.ExpandPath(path, false, false, true);
			if (node != null)
			{
				node.OnDelete(false);
				hierarchy.StartRefresh(node);
			}
		}

		protected override void InitGrid()
		{
			base.InitGrid();
			// The grant-option column shows, and any column can take focus, only when the edited
			// object is an `OracleUser`. For any other object, every column refuses focus.
			bool isUser = LocalObject is OracleUser;
			dgPrivilegesView.Columns[columnGrantOptionIndex].Visible = isUser;

			for (int i = 0; i < dgPrivilegesView.Columns.Count; i++)
			{
				dgPrivilegesView.Columns[i].OptionsColumn.AllowFocus = isUser;
			}
		}

		protected override Privilege CreatePrivilege(string privilegeName, string group, IDbObject dbObject, bool groupPrivilege)
		{
			// The caller's group is swapped for an empty string, so every privilege built here has
			// no group.
			return base.CreatePrivilege(privilegeName, string.Empty, dbObject, groupPrivilege);
		}

		protected override ICollection<string> GetAvailablePrivileges(string objectType, string ownerObjectType)
		{
			// Object types that are not listed return null. For example, "MaterializedView" gets
			// the same `TablePrivileges` array as "Table".
			switch (objectType)
			{
				case "Table":
				case "MaterializedView":
					return OraclePrivileges.TablePrivileges;
				case "View":
					return OraclePrivileges.ViewPrivileges;
				case "Procedure":
				case "Function":
					return OraclePrivileges.ProcedurePrivileges;
				case "Package":
					return OraclePrivileges.PackagePrivileges;
				case "ArrayType":
				case "TableType":
				case "ObjectType":
					return OraclePrivileges.TypePrivileges;
				case "Sequence":
					return OraclePrivileges.SequencePrivileges;
				case "Synonym":
					return OraclePrivileges.SynonymPrivileges;
				// For columns the owner decides: a table or materialized view column gets INSERT,
				// REFERENCES and UPDATE, a view column gets INSERT and UPDATE, and any other owner
				// gets null.
				case "Column":
					{
						if (ownerObjectType == "Table" ||
						ownerObjectType == "MaterializedView")
						{
							return OraclePrivileges.TableColumnPrivileges;
						}
						if (ownerObjectType == "View")
						{
							return OraclePrivileges.ViewColumnPrivileges;
						}
						return null;
					}
			}
			return null;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			lbUsers.Text = "Objects";
			this.ResumeLayout(false);
		}

		private void Localize()
		{
			// Runs after `InitializeComponent`, so the localized text replaces the fixed "Objects"
			// caption.
			lbUsers.Text = OracleObjectEditorsRes.OracleObjectPrivilegeEditorPage_lbUsers_Text;
		}
	}
}

/*
 * Presents the default flag of an Oracle user/role or group privilege as a checkbox state, layered
 * on a PrivilegeView that holds the grant itself.
 */
using System.Windows.Forms;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Security.Oracle
{
	public class PrivilegeDefaultView : ICheckable
	{
		private OracleUserRolePrivilege userRolePrivilege;

		private OracleGroupPrivilege groupPrivilege;

		private PrivilegeView privilegeView;

		public PrivilegeDefaultView(PrivilegeBase privilege, PrivilegeCollection container)
		{
			userRolePrivilege = privilege as OracleUserRolePrivilege;
			groupPrivilege = privilege as OracleGroupPrivilege;
			privilegeView = new PrivilegeView(privilege, container);
		}

		public CheckState CheckState
		{
			get
			{
				// Indeterminate arises only for a group privilege whose default option was never
				// set; a non-default privilege reads Unchecked, and a default one mirrors the
				// wrapped view's state, so a default but ungranted privilege still shows that
				// view's state.
				if (groupPrivilege != null && !groupPrivilege.DefaultOptionHasValue)
				{
					return CheckState.Indeterminate;
				}
				if ((userRolePrivilege != null && !((Privilege)userRolePrivilege).IsDefault) || (groupPrivilege != null && !groupPrivilege.DefaultOption))
				{
					return CheckState.Unchecked;
				}
				if (privilegeView.CheckState != CheckState.Checked)
				{
					return privilegeView.CheckState;
				}
				return CheckState.Checked;
			}
			set
			{
				// Checking also checks the wrapped view; any other value, Indeterminate included,
				// only clears the default flag and leaves the view unchanged.
				if (value == CheckState.Checked)
				{
					privilegeView.CheckState = CheckState.Checked;
					if (userRolePrivilege != null)
					{
						((Privilege)userRolePrivilege).IsDefault = true;
					}
					else
					{
						groupPrivilege.DefaultOption = true;
					}
				}
				else if (userRolePrivilege != null)
				{
					((Privilege)userRolePrivilege).IsDefault = false;
				}
				else
				{
					groupPrivilege.DefaultOption = false;
				}
			}
		}

		public bool Enabled => true;
	}
}

/*
 * Shows a privilege's admin option as a checkable item through a PrivilegeView over the same
 * privilege and collection. It reads as checked only while the privilege is granted with the
 * option, and setting the option also grants the privilege.
 */
using System.Windows.Forms;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// A granted privilege's admin (or grant) option. Checking it grants the privilege too.
	/// </summary>
	public class PrivilegeAdminView : ICheckable
	{
		private readonly PrivilegeView privilegeView;

		public PrivilegeAdminView(PrivilegeBase privilege, PrivilegeCollection container)
		{
			privilegeView = new PrivilegeView(privilege, container);
		}

		private Privilege Privilege => (Privilege)privilegeView.Privilege;

		public CheckState CheckState
		{
			get => privilegeView.Granted && Privilege.AdminOption ? CheckState.Checked : CheckState.Unchecked;
			set
			{
				Privilege.AdminOption = value == CheckState.Checked;
				// Clearing the option leaves the grant in place.
				if (Privilege.AdminOption)
				{
					privilegeView.CheckState = CheckState.Checked;
				}
			}
		}

		public bool Enabled => true;
	}
}

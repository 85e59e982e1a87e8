using System.Windows.Forms;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// Whether a privilege is granted: checked while it is in the collection. Checking adds it,
	/// unchecking takes it out.
	/// </summary>
	public class PrivilegeView : ICheckable
	{
		private readonly PrivilegeCollection container;

		public PrivilegeView(PrivilegeBase privilege, PrivilegeCollection container)
		{
			Privilege = privilege;
			this.container = container;
		}

		public PrivilegeBase Privilege { get; }

		public bool Granted => container.Contains((Privilege)Privilege);

		public CheckState CheckState
		{
			get => Granted ? CheckState.Checked : CheckState.Unchecked;
			set
			{
				if (value == CheckState.Checked && !Granted)
				{
					container.Add((Privilege)Privilege);
				}
				else if (value != CheckState.Checked)
				{
					container.Remove((Privilege)Privilege);
				}
			}
		}

		public bool Enabled => true;
	}
}

namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of connections.
	/// </summary>
	public static class DbStringsRes
	{
		public static string ConnectionNotFound => "The connection is not found";
		public static string SecurityManager => "Security Manager";
		public static string UserDetails => "User Details";
		public static string SelectedUsers => "Selected Users";
		public static string SecurityManagerDescription => "Shows the users, roles and profiles of the server and edits them";
		public static string SecurityGeneralTitle => "General";
		public static string SecurityName => "Name";
		public static string SecurityPassword => "Password:";
		public static string SecurityConfirmPassword => "Confirm password:";
		public static string SecurityPrivilegeColumn => "Privilege";
		public static string SecurityGrantColumn => "Grant";
		public static string SecurityGrantOptionColumn => "Grant Option";
		public static string SecurityAdminColumn => "Admin Option";
		public static string SecurityObjectCreated => "{0} was created";
		public static string SecurityObjectAltered => "{0} was altered";
	}
}

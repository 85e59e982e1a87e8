/*
 * Holds the fixed English texts of connection errors, the Security Manager view, the schema export
 * and import menus, and the DDL option categories as expression-bodied static properties.
 */
namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of connections, the schema tools' menus and the DDL option categories.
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
		/// <summary>
		/// The colons in the password labels are part of the texts, unlike SecurityName.
		/// </summary>
		public static string SecurityPassword => "Password:";
		public static string SecurityConfirmPassword => "Confirm password:";
		public static string SecurityPrivilegeColumn => "Privilege";
		public static string SecurityGrantColumn => "Grant";
		public static string SecurityGrantOptionColumn => "Grant Option";
		public static string SecurityAdminColumn => "Admin Option";
		/// <summary>
		/// {0} is a string.Format slot; SecurityObjectAltered takes it the same way.
		/// </summary>
		public static string SecurityObjectCreated => "{0} was created";
		public static string SecurityObjectAltered => "{0} was altered";
		public static string ExpImpText => "Export/Import";
		public static string FinishPage_Description => "The result of the export";
		public static string SchemaExportMenuText => "Export Schema...";
		public static string SchemaExportMenuTooltip => "Exports a schema to a script of DDL and data";
		public static string SchemaImportMenuText => "Import Schema...";
		public static string SchemaImportMenuTooltip => "Imports a schema from a script";
		/// <summary>
		/// Category titles and their descriptions come in pairs, but the common category's
		/// description is named General rather than Common, and the tables one Tables rather than
		/// TablesAndViews.
		/// </summary>
		public static string DdlOptionsCategory_Common => "Common";
		public static string DdlOptionsCategoryDescription_General => "The options of all objects";
		public static string DdlOptionsCategory_Data => "Data";
		public static string DdlOptionsCategoryDescription_Data => "The options of the data statements";
		public static string DdlOptionsCategory_Partitions => "Partitioning";
		public static string DdlOptionsCategoryDescription_Partitions => "The options of partitions";
		public static string DdlOptionsCategory_TablesAndViews => "Tables/Views";
		public static string DdlOptionsCategoryDescription_Tables => "The options of tables and views";
		public static string RefreshDatabasesItem => "(Refresh)";
	}
}

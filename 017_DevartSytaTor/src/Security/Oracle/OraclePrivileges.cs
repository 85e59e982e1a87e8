/*
 * Holds fixed lists of Oracle object privilege names, grouped by kind of object.
 * `OracleObjectPrivilegeEditorPage.GetAvailablePrivileges` returns these arrays themselves, not
 * copies. Changing an element would therefore change what every later lookup sees.
 */
using Devart.Shell;

namespace Devart.SytaTor.Security.Oracle
{
	internal class OraclePrivileges
	{
		public OraclePrivileges()
		{ }

		/// <summary>
		/// Shared by the "Table" and "MaterializedView" object types.
		/// </summary>
		public static readonly string[] TablePrivileges = new string[] { "ALTER", "DELETE", "FLASHBACK", "INDEX", "INSERT", "REFERENCES", "SELECT", "UPDATE", "ON COMMIT REFRESH", "QUERY REWRITE", "DEBUG" };

		public static readonly string[] ViewPrivileges = new string[] { "DELETE", "FLASHBACK", "INSERT", "SELECT", "UPDATE", "REFERENCES", "DEBUG", "UNDER" };

		public static readonly string[] TypePrivileges = new string[] { "EXECUTE", "DEBUG" };

		public static readonly string[] SequencePrivileges = new string[] { "ALTER", "SELECT" };

		public static readonly string[] SynonymPrivileges = new string[] { "ALTER", "DELETE", "INDEX", "INSERT", "REFERENCES", "SELECT", "UPDATE" };

		public static readonly string[] SelectFlashbackPrivileges = new string[] { "SELECT", "FLASHBACK" };

		public static readonly string[] ProcedurePrivileges = new string[] { "EXECUTE", "DEBUG" };

		public static readonly string[] PackagePrivileges = new string[] { "EXECUTE", "DEBUG" };

		public static readonly string[] QueuePrivileges = new string[] { "ENQUEUE", "DEQUEUE" };

		public static readonly string[] LibraryPrivileges = new string[] { "EXECUTE" };

		public static readonly string[] OperatorPrivileges = new string[] { "EXECUTE" };

		/// <summary>
		/// Returned for "Column" objects whose owner is a table or materialized view.
		/// </summary>
		public static readonly string[] TableColumnPrivileges = new string[] { "INSERT", "REFERENCES", "UPDATE" };

		/// <summary>
		/// Returned for "Column" objects whose owner is a view. It is the table column set without
		/// REFERENCES.
		/// </summary>
		public static readonly string[] ViewColumnPrivileges = new string[] { "INSERT", "UPDATE" };
	}
}

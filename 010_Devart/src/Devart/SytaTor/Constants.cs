using System;

namespace Devart.SytaTor
{
	public static class Constants
	{
		/// <summary>
		/// The Oracle provider: its connections and the child container of its services.
		/// </summary>
		public static readonly Guid OracleProviderId = new Guid("7D3C2B8E-5A41-4F0B-9E6D-1C8A4F2B7E35");

		/// <summary>
		/// The Session Manager tool window of Oracle connections.
		/// </summary>
		public static readonly Guid OracleSessionManagerToolWindowId = new Guid("8BFD8DCF-49E0-428b-A443-365F82C567F3");

		/// <summary>
		/// The Security Manager tool window of Oracle connections.
		/// </summary>
		public static readonly Guid OracleSecurityManagerToolWindowGuid = new Guid("72E2F95C-EFE2-4e36-AE24-FF716EF92EE2");

		/// <summary>
		/// The Event Monitor tool window of Oracle connections.
		/// </summary>
		public static readonly Guid OracleEventMonitorToolWindowId = new Guid("EBD84CA5-9008-41f3-BF8C-4E8A8DCF48F7");

		/// <summary>
		/// The quote of identifiers.
		/// </summary>
		public const string Quote = "\"";

		/// <summary>
		/// The quote of strings, and the one closing a string of a list followed by the next's separator.
		/// </summary>
		public const string Apostrof = "'";

		public const string ApostrofComa = "', ";

		/// <summary>
		/// The schemas of Oracle's own components, which lists of the user's schemas leave out (or
		/// hide).
		/// </summary>
		public static readonly string[] ExcludeSchemaList =
		{
			"ANONYMOUS", "APPQOSSYS", "AUDSYS", "CTXSYS", "DBSFWUSER", "DBSNMP", "DIP", "DVF", "DVSYS", "EXFSYS",
			"FLOWS_FILES", "GGSYS", "GSMADMIN_INTERNAL", "GSMCATUSER", "GSMUSER", "LBACSYS", "MDDATA", "MDSYS",
			"OJVMSYS", "OLAPSYS", "ORACLE_OCM", "ORDDATA", "ORDPLUGINS", "ORDSYS", "OUTLN", "PUBLIC",
			"REMOTE_SCHEDULER_AGENT", "SI_INFORMTN_SCHEMA", "SYS", "SYS$UMF", "SYSBACKUP", "SYSDG", "SYSKM", "SYSRAC",
			"SYSTEM", "WMSYS", "XDB", "XS$NULL"
		};
	}
}

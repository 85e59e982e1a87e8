/*
 * Fixed English column captions for the summary grids of users, roles and profiles, the collection
 * viewers the security manager can show for a folder. Each property returns the same literal on
 * every read.
 */
namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Column captions of the Security Manager's summaries of users, roles and profiles.
	/// </summary>
	public static class OracleSecurityManagerRes
	{
		/// <summary>
		/// User summary columns, from account status through creation time.
		/// </summary>
		public static string OracleUserCollectionViewer_colAccountStatus_Caption => "Account Status";
		public static string OracleUserCollectionViewer_colDefaultTablespace_Caption => "Default Tablespace";
		public static string OracleUserCollectionViewer_colTemporaryTablespace_Caption => "Temporary Tablespace";
		public static string OracleUserCollectionViewer_colProfile_Caption => "Profile";
		public static string OracleUserCollectionViewer_colCollation_Caption => "Collation";
		public static string OracleUserCollectionViewer_colPasswordExpired_Caption => "Password Expired";
		public static string OracleUserCollectionViewer_colAccountLocked_Caption => "Account Locked";
		public static string OracleUserCollectionViewer_colCreated_Caption => "Created";
		public static string OracleRoleCollectionViewer_colAuthentication_Caption => "Authentication";
		/// <summary>
		/// Profile summary columns; the failed-login caption is shorter than the profile page's
		/// "Failed Login Attempts:" label.
		/// </summary>
		public static string OracleProfileCollectionViewer_colFailedLoginAttempts_Caption => "Login Attempts";
		public static string OracleProfileCollectionViewer_colPasswordLifeTime_Caption => "Password Life Time";
		public static string OracleProfileCollectionViewer_colPasswordLockTime_Caption => "Password Lock Time";
		public static string OracleProfileCollectionViewer_colConnectTime_Caption => "Connect Time";
		public static string OracleProfileCollectionViewer_colIdleTime_Caption => "Idle Time";
		public static string OracleProfileCollectionViewer_colSessionsPerUser_Caption => "Sessions Per User";
	}
}

/*
 * Fixed English label and column texts for the Oracle user, quota, profile, role and privilege
 * editor pages, one read-only property per control, named page_control_property. Each property
 * returns the same literal on every read, and the pages copy these texts onto their controls when
 * they localize.
 */
namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Texts of the Oracle security editor pages.
	/// </summary>
	public static class OracleObjectEditorsRes
	{
		/// <summary>
		/// Labels of the user page's tablespace, account-state, profile and authentication fields.
		/// </summary>
		public static string OracleUserEditorPage_lbTablespaceDefault_Text => "Default tablespace:";
		public static string OracleUserEditorPage_lbTablespaceTemporary_Text => "Temporary tablespace:";
		public static string OracleUserEditorPage_chkExpired_Text => "Password expired";
		public static string OracleUserEditorPage_chkLocked_Text => "Account locked";
		public static string OracleUserEditorPage_lbProfile_Text => "Profile:";
		public static string OracleUserEditorPage_lbExternal_Text => "External Name:";
		public static string OracleUserEditorPage_lbAuthentication_Text => "Authentication:";
		/// <summary>
		/// The quota page's grid column captions come first, then its group box and field labels.
		/// </summary>
		public static string OracleUserQuotaEditorPage_colName_Caption => "Tablespace";
		public static string OracleUserQuotaEditorPage_colQuota_Caption => "Quota";
		public static string OracleUserQuotaEditorPage_gbTablespace_Text => "Tablespace";
		public static string OracleUserQuotaEditorPage_lbQuota_Text => "Quota:";
		public static string OracleUserQuotaEditorPage_lbUnit_Text => "Unit:";
		public static string OracleUserQuotaEditorPage_lbQuotaValue_Text => "Value:";
		/// <summary>
		/// Labels of the profile's password page; the bracketed unit tells the user how a typed
		/// number is read.
		/// </summary>
		public static string OracleProfilePasswordEditorPage_lbLockTime_Text => "Lock Time (Days):";
		public static string OracleProfilePasswordEditorPage_lbFailedLoginAttempts_Text => "Failed Login Attempts:";
		public static string OracleProfilePasswordEditorPage_lbVerifyFunction_Text => "Verify Function:";
		public static string OracleProfilePasswordEditorPage_lbReuseTime_Text => "Reuse Time (Days):";
		public static string OracleProfilePasswordEditorPage_lbReuseMax_Text => "Reuse Max:";
		public static string OracleProfilePasswordEditorPage_lbGraceTime_Text => "Grace Time (Days):";
		public static string OracleProfilePasswordEditorPage_lbLifeTime_Text => "Life Time (Days):";
		/// <summary>
		/// Profile General page labels. OracleProfileEditorPage.LocalizeComponent assigns these
		/// after InitializeComponent, so editing a text here changes what that page shows.
		/// </summary>
		public static string OracleProfileEditorPage_lbName_Text => "Name:";
		public static string OracleProfileEditorPage_lbSessionsPerUser_Text => "Sessions Per User:";
		/// <summary>
		/// The combo text is stored on the profile unchanged, so a number typed beside this label
		/// is in hundredths of a second.
		/// </summary>
		public static string OracleProfileEditorPage_lbCpuPerSession_Text => "CPU Per Session (1/100 s):";
		public static string OracleProfileEditorPage_lbCpuPerCall_Text => "CPU Per Call (1/100 s):";
		public static string OracleProfileEditorPage_lbConnectTime_Text => "Connect Time (Minutes):";
		public static string OracleProfileEditorPage_lbIdleTime_Text => "Idle Time (Minutes):";
		public static string OracleProfileEditorPage_lbLogicalReadsPerSession_Text => "Logical Reads Per Session:";
		public static string OracleProfileEditorPage_lbLogicalReadsPerCall_Text => "Logical Reads Per Call:";
		public static string OracleProfileEditorPage_lbPrivateSga_Text => "Private SGA (Bytes):";
		public static string OracleProfileEditorPage_lbCompositeLimit_Text => "Composite Limit:";
		public static string OracleRoleEditorPage_lbTablespaceDefault_Text => "Authentication:";
		public static string OracleRolePrivilegeEditorPage_colDefault_ColumnName => "Default";
		public static string OracleObjectPrivilegeEditorPage_lbUsers_Text => "Objects";
	}
}

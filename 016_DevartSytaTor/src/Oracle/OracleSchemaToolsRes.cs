/*
 * Fixed English texts for the utility wizards and the Event Monitor, one static property per
 * caption, hint or filter, each named by page or control, then control, then the property it
 * fills.
 */
namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Texts of the exp and imp utility wizards' pages, their query form and the Event Monitor.
	/// </summary>
	public static class OracleSchemaToolsRes
	{
		/// <summary>
		/// Hints and captions of the Event Monitor control.
		/// </summary>
		public static string EventsMonitorControl_btClear_Hint => "Clear report text";
		public static string EventsMonitorControl_btGetMessage_Hint => "Refresh. Get message";
		public static string EventsMonitorControl_btSendMessage_Hint => "Send message";
		public static string EventsMonitorControl_btStartGetAlerts_Hint => "Start/Stop listening to alerts";
		public static string EventsMonitorControl_cbEventNames_Hint => "Name of alert or pipe";
		public static string EventsMonitorControl_cbEventType_Hint => "Type of event";
		public static string EventsMonitorControl_cbSendText_Hint => "Message to send";
		public static string EventsMonitorControl_lbEventType_Caption => "Event Type:";
		public static string EventsMonitorControl_lbName_Caption => "Name:";
		public static string EventsMonitorControl_lbSendText_Caption => "Message:";
		/// <summary>
		/// An &amp; marks the next letter as the control's access key, shown underlined in Windows
		/// Forms.
		/// </summary>
		public static string ExportOptionsPage_chkCompress_Text => "Com&press";
		public static string ExportOptionsPage_chkConsistent_Text => "Con&sistent";
		public static string ExportOptionsPage_chkConstraints_Text => "C&onstraints";
		public static string ExportOptionsPage_chkDirect_Text => "&Direct";
		public static string ExportOptionsPage_chkGrants_Text => "&Grants";
		public static string ExportOptionsPage_chkIndexes_Text => "&Indexes";
		public static string ExportOptionsPage_chkRows_Text => "Table &rows";
		public static string ExportOptionsPage_chkTriggers_Text => "&Triggers";
		public static string ExportOptionsPage_lbAdditional_Text => "Additional objects to export";
		public static string ExportOptionsPage_lbSettings_Text => "Settings";
		public static string ExportQueryForm_btCancel_Text => "Cancel";
		public static string ExportQueryForm_btOK_Text => "OK";
		/// <summary>
		/// Shown above the query box; the query filters the rows of every exported table, so it has
		/// to fit all of them.
		/// </summary>
		public static string ExportQueryForm_lbFilter_Text => "You can specify a query to filter the data rows from the exported tables. The query must be applicable to all of the tables.";
		public static string ExportQueryForm_this_Text => "Additional query";
		public static string ExportSpacesPage_chkReadOnly_Text => "Make the tablespaces &read only";
		public static string ExportTablePage_btQuery_Text => "&Query...";
		/// <summary>
		/// Same text as ImportTableSelectPage_chkShowAll_Text, but a separate entry, so changing
		/// one leaves the other as it is.
		/// </summary>
		public static string ExportTablePage_chkShowAll_Text => "&Show all schemas";
		public static string ImportTableSelectPage_chkShowAll_Text => "&Show all schemas";
		public static string ImportUsersPage_colFromuser1_Caption => "From User";
		public static string ImportUsersPage_colTouser1_Caption => "To User";
		public static string ModePage_rbFull_Text => "&Full";
		/// <summary>
		/// The caption itself says that tablespace mode is for SYSDBA only.
		/// </summary>
		public static string ModePage_rbSpace_Text => "Table&space (SYSDBA only)";
		public static string ModePage_rbTable_Text => "&Table";
		public static string ModePage_rbUser_Text => "&User";
		public static string UseFilePage_lbDump_Text => "&Dump file:";
		public static string UseFilePage_lbConfig_Text => "&Parameter file:";
		public static string UseFilePage_lbIndex_Text => "&Index file (optional):";
		/// <summary>
		/// File dialog filters: description and pattern pairs separated by |, with several patterns
		/// in one pair joined by ;.
		/// </summary>
		public static string UseFilePage_DumpFilter => "Dump files (*.dmp)|*.dmp|All files (*.*)|*.*";
		public static string UseFilePage_TextFilter => "Text files (*.txt;*.par;*.sql)|*.txt;*.par;*.sql|All files (*.*)|*.*";
		public static string UsersPage_lbUsers_Text => "&Users:";
		public static string ProcessPage_lbProcess_Text => "The utility's output:";
		public static string ImportTablePage_rbAllTables_Text => "&All tables of the user";
		public static string ImportTablePage_rbTableSelect_Text => "&Selected tables";
		public static string ImportTablePage_lbFromUser_Text => "&From user:";
		public static string ImportTablePage_lbToUser_Text => "&To user:";
		/// <summary>
		/// The caption says that an empty user imports all users' objects.
		/// </summary>
		public static string ImportFullPage_lbNewSchema_Text => "&Import into the user (all users' objects when empty):";
		public static string ImportFullPage_lbIncrement_Text => "Incremental import:";
		public static string ImportFullPage_rbNone_Text => "&None";
		public static string ImportFullPage_rbSystem_Text => "&System objects";
		public static string ImportFullPage_rbRestore_Text => "&Restore";
		/// <summary>
		/// The caption shows that data files are entered as a quoted, comma-separated list.
		/// </summary>
		public static string ImportSpacePage_lbDatafiles_Text => "&Data files ('file', 'file'):";
		public static string ImportSpacePage_lbTablespaces_Text => "&Tablespaces (optional):";
		public static string ImportSpacePage_chkUsersSelect_Text => "&Select the owners of the tables";
		public static string ImportOptionsPage_chkRows_Text => "Table &rows";
		public static string ImportOptionsPage_chkIndexes_Text => "&Indexes";
		public static string ImportOptionsPage_chkConstraints_Text => "C&onstraints";
		public static string ImportOptionsPage_chkGrants_Text => "&Grants";
		/// <summary>
		/// The caption warns that reusing data files destroys their contents.
		/// </summary>
		public static string ImportOptionsPage_chkReuse_Text => "&Reuse data files (destroy)";
		public static string ImportOptionsPage_chkIgnore_Text => "Ignore &creation errors";
		public static string ImportOptionsPage_chkCommit_Text => "&Commit after each array";
		public static string ImportOptionsPage_chkShow_Text => "&Show the contents only";
	}
}

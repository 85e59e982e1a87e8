/*
 * Shows and manages the sessions of an Oracle server in a tool window built on the shared
 * SessionManager base. It loads the session list from V$SESSION, or from GV$SESSION joined to
 * GV$INSTANCE when the server reports more than one instance. The focused session drives a tab
 * control whose one grid, dgAdditional, is moved between the Cursors and Statistics pages and
 * rebound to a table that is queried only when missing. Kill, disconnect and SQL trace actions
 * build ALTER SYSTEM or DBMS_SYSTEM statements from the focused row's SID and SERIAL#, hold
 * inAction while running, and refresh the manager only after a confirmed action finishes. The
 * fields mHashValue and value remember the focused cursor and statistic, so the same row can be
 * focused again after a reload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Devart.Data.Oracle;
using Devart.SytaTor;
using Devart.SytaTor.Controls;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Utils;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Common.Utils;
using Devart.Windows.Forms.XtraBars;

using Devart.SytaTor.SessionManager.Oracle;

namespace Devart.SytaTor.SessionManager.Oracle  
{
	[ToolWindow(Id = "8BFD8DCF-49E0-428b-A443-365F82C567F3", ImageId = 919, Name = "ContextSessionManager", Resource = typeof(CommonServicesSR))]
	public class OracleSessionManager : SessionManager
	{
#region Window Designer Generated Fields
#region fields

		/// <summary>
		/// STAT_NAME of the last focused Statistics row; RestoreColumnParams uses it to focus that
		/// statistic again after a reload, and null means nothing is restored.
		/// </summary>
		private object value;
		/// <summary>
		/// ColumnInfo snapshots of the Statistics grid columns, taken by FillColumnParams before
		/// rebinding, applied by position in RestoreColumnParams and then cleared.
		/// </summary>
		private ArrayList cInfo;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Each bt/mi pair is a toolbar button and its popup-menu twin; both share one click
		/// handler and always get the same Enabled value and image.
		/// </summary>
		private DBarButtonItem btDisconnectSession;
		private DBarButtonItem miDisconnectSession;
		private DBarButtonItem btTraceEnable;
		private DBarButtonItem miTraceEnable;
		private DBarButtonItem btTraceDisable;
		private DBarButtonItem miTraceDisable;
		
		/// <summary>
		/// Page 0 is Cursors and page 1 is Statistics; SelectedTabPageIndex picks the query, the
		/// table name and the grid options throughout the class.
		/// </summary>
		private XtraTabControl tcAdditional;
		private XtraTabPage tpCursors;
		private XtraTabPage tpStatistics;
		/// <summary>
		/// On the Cursors page the grid sits in this left-docked panel, with splitterCursors beside
		/// it and the SQL text editor filling the rest.
		/// </summary>
		private Panel pnAreaCursors;
		private Splitter splitterCursors;
        /// <summary>
        /// A single grid and view serve both pages; ReInitAdditionControls reparents it and
        /// AfterUpdateAdditional rebinds it to "Cursors" or "Statistics".
        /// </summary>
        private GridControl dgAdditional;
        private GridView dgAdditionalView;

		
#endregion
#endregion

        private enum DisconnectSessionKind
        {
            Kill,
            Disconnect
        }

        /// <summary>
        /// HASH_VALUE of the last focused cursor row. It starts as boxed 0, not null, so the first
        /// Cursors load enters the restore branch; when no row matches (index -1) it becomes null
        /// and focus goes to the first row.
        /// </summary>
        private object mHashValue = 0;

        /// <summary>
        /// Registers, in the base class's allowedSessionColumns, the Oracle column names produced
        /// by the short session queries in DoUpdateSessions.
        /// </summary>
        static OracleSessionManager()
        {
            allowedSessionColumns.Add("INSTANCE_NAME");
            allowedSessionColumns.Add("USERNAME");
            allowedSessionColumns.Add("SID");
            allowedSessionColumns.Add("SERIAL#");
            allowedSessionColumns.Add("OSUSER");
            allowedSessionColumns.Add("STATUS");
            allowedSessionColumns.Add("MACHINE");
            allowedSessionColumns.Add("PROGRAM");
            allowedSessionColumns.Add("SCHEMANAME");
            allowedSessionColumns.Add("SQL_ADDRESS");
            allowedSessionColumns.Add("SQL_HASH_VALUE");
            allowedSessionColumns.Add("LOGON_TIME");
        }

        /// <summary>
        /// InitializeComponent must run first because InitializeResources and the lines below touch
        /// the controls it creates. idColumnName tells the base class that SID identifies a session
        /// row, and ReInitAdditionControls places the shared grid on the page selected at start.
        /// </summary>
        public OracleSessionManager()
            : base(Constants.OracleProviderId)
        {
            InitializeComponent();
            InitializeResources();
            this.tcAdditional.Font = VisualStyleConstants.FontUI;
            this.AllowFullSessionInformation = true;
            idColumnName = "SID";

            this.HelpKeyword = HelpKeywords.SessionManager;

            this.ReInitAdditionControls();
        }

        /// <summary>
        /// Opens the connection on every read and then asks the server information for its
        /// InstanceCount; with no connection support it returns 0. A value above 1 switches every
        /// query in this class to the GV$ views filtered by INST_ID.
        /// </summary>
        private int InstanceCount
        {
            get
            {
                this.OpenConnection();
                if (this.ConnectionSupport != null)
                    return (int)this.ConnectionSupport.ServerInformation.GetProperty("InstanceCount");
                else
                    return 0;
            }
        }

        /// <summary>
        /// After the base toolbar setup, gives each button and its menu twin the same image index.
        /// </summary>
        protected override void InitializeToolbar()
        {
            base.InitializeToolbar();

            btDisconnectSession.ImageIndex = miDisconnectSession.ImageIndex = ServiceManager.Images.GetImageIndex(1501);
            btTraceEnable.ImageIndex = miTraceEnable.ImageIndex = ServiceManager.Images.GetImageIndex(20001);
            btTraceDisable.ImageIndex = miTraceDisable.ImageIndex = ServiceManager.Images.GetImageIndex(20002);
        }


        protected override void UpdateButtons()
        {
            // The base class sets its own buttons first; this override only adds the
            // Oracle-specific ones and narrows kill user.
            base.UpdateButtons();

            // Skips everything while the designer buttons do not exist yet.
            if (btDisconnectSession != null)
            {
                // Trace needs an open connection to a single instance, no running action, at least
                // one selected row and no grouping. On a two-instance cluster InstanceCount is 2,
                // so both trace items stay disabled.
                bool sessionsSelected = ConnectionSupport != null && ConnectionSupport.IsOpen && InstanceCount == 1 && !inAction && dgSessionsView.RowCount > 0 && dgSessionsView.SelectedRowsCount > 0 && dgSessionsView.GroupCount == 0;
                btTraceEnable.Enabled = miTraceEnable.Enabled = btTraceDisable.Enabled = miTraceDisable.Enabled = sessionsSelected;

                // Disconnect also needs a valid focused row and the SupportsDisconnectSession
                // server property, on top of the single-instance open connection.
                bool focusedRow = dgSessionsView.RowCount > 0 && dgSessionsView.SelectedRowsCount > 0 && dgSessionsView.FocusedRowHandle != -1 && ConnectionSupport != null && ConnectionSupport.IsOpen && InstanceCount == 1
                    && ConnectionSupport.ServerInformation.IsPropertySupported("SupportsDisconnectSession");
                btDisconnectSession.Enabled = miDisconnectSession.Enabled = focusedRow;

                // Keeps whatever enabled state the base class chose for kill user and adds the
                // open, single-instance connection as a further condition.
                btKillUser.Enabled = miKillUser.Enabled = btKillUser.Enabled && ConnectionSupport != null && ConnectionSupport.IsOpen && InstanceCount == 1;
            }
        }
		
		
		/// <summary>
		/// Chooses one of four queries: multi- or single-instance, each in full or short form. The
		/// short forms drop sessions without a USERNAME and right-trim spaces from MACHINE. The
		/// multi-instance short form also returns INST_ID, which ActionDisconnectSession checks to
		/// build an instance-qualified kill.
		/// </summary>
		protected override void DoUpdateSessions()
		{
			base.DoUpdateSessions ();
			
			FillTable ("Sessions", InstanceCount > 1 ?
				(this.fullSessions ? @"SELECT i.INSTANCE_NAME, s.* FROM GV$SESSION s, GV$INSTANCE i WHERE i.INST_ID = s.INST_ID"
				: @"SELECT i.INST_ID, i.INSTANCE_NAME, s.USERNAME, s.SID, s.SERIAL#, s.STATUS, s.OSUSER, RTRIM(s.MACHINE, ' ') AS MACHINE, s.PROGRAM, s.SCHEMANAME, s.SQL_ADDRESS, s.SQL_HASH_VALUE, s.LOGON_TIME
FROM GV$SESSION s, GV$INSTANCE i
WHERE i.INST_ID = s.INST_ID AND s.USERNAME IS NOT NULL")
				: (fullSessions ? @"SELECT * FROM V$SESSION" : @"SELECT USERNAME, SID, SERIAL#, STATUS, OSUSER, RTRIM(MACHINE, ' ') AS MACHINE, PROGRAM, SCHEMANAME, SQL_ADDRESS, SQL_HASH_VALUE, LOGON_TIME
FROM V$SESSION
WHERE USERNAME IS NOT NULL")
				);

            // Stamps the loaded table with the fullSessions flag that produced it.
            dataSet.Tables["Sessions"].ExtendedProperties["FullSessionsData"] = fullSessions;

			((GridView)this.dgSessionsView).ClearSelection();
		}
		
		/// <summary>
		/// Dropping both tables makes the Contains checks in UpdateAdditional fail, so the current
		/// page is queried again for the newly focused session.
		/// </summary>
		protected override void DoUpdateAdditional()
		{
			ClearTable ("Cursors");
			ClearTable ("Statistics");

	        UpdateAdditional();
        }

        /// <summary>
        /// Any failure from opening or reading passes through ProcessError before it is rethrown,
        /// so ORA-00942 reaches the user as the missing-privileges message.
        /// </summary>
        private void GetData(string query, ReaderReadDelegate readerMethod)
        {
            OpenConnection();
            try
            {
                QueryHelper.ExecuteReader(ConnectionSupport, query, readerMethod, null);
            }
            catch (Exception exception)
            {
                throw this.ProcessError(exception);
            }
        }

        /// <summary>
        /// Queries only the page that is shown, and only when its table is absent. A page already
        /// loaded is not queried again until DoUpdateAdditional or DoClearAdditional removes its
        /// table.
        /// </summary>
        private void UpdateAdditional()
        {
            // Stops when the session grid has no valid focused row (the grid's invalid handle) or
            // when a group row is focused, since neither has a SID.
            if (dgSessionsView.FocusedRowHandle == Int32.MinValue ||
                dgSessionsView.IsGroupRow(dgSessionsView.FocusedRowHandle))
            {
                return;
            }

            // SID, and INST_ID when there are several instances, are taken as text from the
            // focused session and formatted straight into the SQL as {0} and {1}; the
            // single-instance queries have no {1}, so a null instId is unused there.
            string SID = dgSessionsView.GetRowCellValue(dgSessionsView.FocusedRowHandle, "SID").ToString();
            string instId = (this.InstanceCount > 1) ? dgSessionsView.GetRowCellValue(dgSessionsView.FocusedRowHandle, "INST_ID").ToString() : null;

            if (tcAdditional.SelectedTabPageIndex == 0)
            {
                if (!dataSet.Tables.Contains("Cursors"))
                {
                    // From server version number 112000 on, open cursors are grouped by
                    // CURSOR_TYPE and ordered OPEN PL/SQL, then OPEN, then the rest. SQL_FULLTEXT
                    // comes from V$SQL. STATEMENT_TYPE 0 is the current query, 1 the last query
                    // and 2 an open cursor, and a hash value of 0 is left out.
                    if (ConnectionSupport.ServerInformation.ServerVersionNumber >= 112000)
                    {
                        FillTable("Cursors", string.Format(CultureInfo.InvariantCulture, InstanceCount > 1 ?
                            @"SELECT i.INSTANCE_NAME, s.*, vsql.SQL_TEXT, vsql.SQL_FULLTEXT FROM (
  SELECT INST_ID, SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  SELECT INST_ID, PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  (SELECT INST_ID, HASH_VALUE, 2 AS STATEMENT_TYPE, CURSOR_TYPE FROM GV$OPEN_CURSOR WHERE SID = {0} AND INST_ID = {1} GROUP BY INST_ID, HASH_VALUE, CURSOR_TYPE)
) s
JOIN (SELECT INST_ID, HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT, SQL_FULLTEXT FROM GV$SQL WHERE CHILD_NUMBER = 0) vsql
  ON vsql.HASH_VALUE = s.HASH_VALUE AND vsql.INST_ID = s.INST_ID
JOIN GV$INSTANCE i
  ON i.INST_ID = s.INST_ID
ORDER BY
  s.STATEMENT_TYPE, DECODE(s.CURSOR_TYPE, 'OPEN PL/SQL', 1, 'OPEN', 2, 3)"
                          :
                          @"SELECT s.*, vsql.SQL_TEXT, vsql.SQL_FULLTEXT FROM (
  SELECT SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  SELECT PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  (SELECT HASH_VALUE, 2 AS STATEMENT_TYPE, CURSOR_TYPE FROM V$OPEN_CURSOR WHERE SID = {0} GROUP BY HASH_VALUE, CURSOR_TYPE)
) s
JOIN (SELECT HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT, SQL_FULLTEXT FROM V$SQL WHERE CHILD_NUMBER = 0) vsql
  ON vsql.HASH_VALUE = s.HASH_VALUE
ORDER BY
  s.STATEMENT_TYPE, DECODE(s.CURSOR_TYPE, 'OPEN PL/SQL', 1, 'OPEN', 2, 3)",
                            SID,
                            instId));
                    }
                    else if (ConnectionSupport.ServerInformation.ServerVersionNumber >= 100000)
                    {
                        // From 100000 up to 112000 the same union is used, but open cursors get a
                        // NULL CURSOR_TYPE and rows are sorted by STATEMENT_TYPE alone.
                        FillTable("Cursors", string.Format(CultureInfo.InvariantCulture, InstanceCount > 1 ?
                            @"SELECT i.INSTANCE_NAME, s.*, vsql.SQL_TEXT, vsql.SQL_FULLTEXT FROM (
  SELECT INST_ID, SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  SELECT INST_ID, PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  (SELECT INST_ID, HASH_VALUE, 2 AS STATEMENT_TYPE, NULL AS CURSOR_TYPE FROM GV$OPEN_CURSOR WHERE SID = {0} AND INST_ID = {1} GROUP BY INST_ID, HASH_VALUE)
) s
JOIN (SELECT INST_ID, HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT, SQL_FULLTEXT FROM GV$SQL WHERE CHILD_NUMBER = 0) vsql
  ON vsql.HASH_VALUE = s.HASH_VALUE AND vsql.INST_ID = s.INST_ID
JOIN GV$INSTANCE i
  ON i.INST_ID = s.INST_ID
ORDER BY
  s.STATEMENT_TYPE"
                          :
                          @"SELECT s.*, vsql.SQL_TEXT, vsql.SQL_FULLTEXT FROM (
  SELECT SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  SELECT PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  (SELECT HASH_VALUE, 2 AS STATEMENT_TYPE, NULL AS CURSOR_TYPE FROM V$OPEN_CURSOR WHERE SID = {0} GROUP BY HASH_VALUE)
) s
JOIN (SELECT HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT, SQL_FULLTEXT FROM V$SQL WHERE CHILD_NUMBER = 0) vsql
  ON vsql.HASH_VALUE = s.HASH_VALUE
ORDER BY
  s.STATEMENT_TYPE",
                            SID,
                            instId));
                    }
                    else
                    {
                        // Older servers get comma-style joins and no SQL_FULLTEXT column; the full
                        // text is assembled afterwards from text pieces.
                        FillTable("Cursors", string.Format(CultureInfo.InvariantCulture, InstanceCount > 1 ?
                            @"SELECT i.INSTANCE_NAME, s.*, vsql.SQL_TEXT FROM (
  SELECT INST_ID, SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  SELECT INST_ID, PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  (SELECT INST_ID, HASH_VALUE, 2 AS STATEMENT_TYPE, NULL AS CURSOR_TYPE FROM GV$OPEN_CURSOR WHERE SID = {0} AND INST_ID = {1} GROUP BY INST_ID, HASH_VALUE)
) s, (SELECT INST_ID, HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT FROM GV$SQL WHERE CHILD_NUMBER = 0) vsql, GV$INSTANCE i
WHERE vsql.HASH_VALUE = s.HASH_VALUE AND vsql.INST_ID = s.INST_ID AND i.INST_ID = s.INST_ID
ORDER BY
  s.STATEMENT_TYPE"
                          :
                          @"SELECT s.*, vsql.SQL_TEXT FROM (
  SELECT SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  SELECT PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  (SELECT HASH_VALUE, 2 AS STATEMENT_TYPE, NULL AS CURSOR_TYPE FROM V$OPEN_CURSOR WHERE SID = {0} GROUP BY HASH_VALUE)
) s, (SELECT HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT FROM V$SQL WHERE CHILD_NUMBER = 0) vsql
WHERE vsql.HASH_VALUE = s.HASH_VALUE
ORDER BY
  s.STATEMENT_TYPE",
                            SID,
                            instId));

                        // Adds and fills the SQL_FULLTEXT column that this query form lacks.
                        FillSqlText(dataSet.Tables["Cursors"], instId);
                    }
                }
            }
            else if (tcAdditional.SelectedTabPageIndex == 1)
            {
                if (!dataSet.Tables.Contains("Statistics"))
                {
                    // CLASS is a bit mask decoded into a name list; for CLASS 9, bits 1 and 8 give
                    // 'User, Cache, ', and RTRIM with the set ', ' strips the trailing comma and
                    // space to leave 'User, Cache'.
                    FillTable("Statistics", string.Format(CultureInfo.InvariantCulture, InstanceCount > 1 ?
                        @"SELECT
  i.INSTANCE_NAME,
  RTRIM(
    CONCAT(DECODE(BITAND(names.CLASS, 1), 1, 'User, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 2), 2, 'Redo, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 4), 4, 'Enqueue, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 8), 8, 'Cache, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 16), 16, 'OS, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 32), 32, 'Real Application Clusters, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 64), 64, 'SQL, ', ''),
  DECODE(BITAND(names.CLASS, 128), 128, 'Debug, ', '')))))))), ', ') AS class_name,
  names.NAME AS stat_name,
  stats.VALUE
FROM GV$SESSTAT stats, GV$STATNAME names, GV$INSTANCE i
WHERE stats.SID = {0} AND stats.INST_ID = {1} AND names.INST_ID = stats.INST_ID AND names.STATISTIC# = stats.STATISTIC# AND stats.INST_ID = i.INST_ID
ORDER BY stats.STATISTIC#" :
                        @"SELECT
  RTRIM(
    CONCAT(DECODE(BITAND(names.CLASS, 1), 1, 'User, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 2), 2, 'Redo, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 4), 4, 'Enqueue, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 8), 8, 'Cache, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 16), 16, 'OS, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 32), 32, 'Real Application Clusters, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 64), 64, 'SQL, ', ''),
  DECODE(BITAND(names.CLASS, 128), 128, 'Debug, ', '')))))))), ', ') AS class_name,
  names.NAME AS stat_name,
  stats.VALUE
FROM V$SESSTAT stats, V$STATNAME names
WHERE stats.SID = {0} AND names.STATISTIC# = stats.STATISTIC#
ORDER BY stats.STATISTIC#",
                        SID,
                        instId));
                }
            }
        }
		
		protected override void AfterUpdateAdditional()
		{
			base.AfterUpdateAdditional ();
			
			// Any page other than 0 binds the Statistics table.
			string tableName = (tcAdditional.SelectedTabPageIndex == 0) ? "Cursors" : "Statistics";

			// Filtering, grouping and sorting are allowed on the Statistics page only; the Cursors
			// grid keeps the query's order.
			this.dgAdditionalView.OptionsCustomization.AllowFilter = this.dgAdditionalView.OptionsCustomization.AllowGroup = this.dgAdditionalView.OptionsCustomization.AllowSort = (tcAdditional.SelectedTabPageIndex == 1);

			// Snapshots the columns of the table still bound, before the data source changes.
			FillColumnParams ();
			this.dgAdditionalView.ActiveFilter.Clear ();
			
			this.dgAdditionalView.BeginUpdate ();
			// Detached while rebinding so that focus changes raised by the new data source do not
			// reach the handler and overwrite the remembered mHashValue or value.
			this.dgAdditionalView.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler (this.dgAdditionalView_FocusedRowChanged);
			try
			{
				dgAdditional.DataSource = dataSet.Tables[tableName];
				this.dgAdditionalView.PopulateColumns ();
			}
			finally
			{
				this.dgAdditionalView.EndUpdate ();
				this.dgAdditionalView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler (this.dgAdditionalView_FocusedRowChanged);

				// Runs after the handler is attached again, so focusing the restored cursor row
				// also refreshes its SQL text through dgAdditionalView_FocusedRowChanged.
				RestoreColumnParams ();
			}
			
			CustomizeColumns (tableName);
			
			// The Cursors page shows the focused cursor's text even when restoring focus raised no
			// row change.
			if (tcAdditional.SelectedTabPageIndex == 0) // cursors
				FillSqlText ();
		}
		
		protected override void DoClearAdditional()
		{
			base.DoClearAdditional ();
			
			// Unbinds the grid before removing the tables it may be showing.
			dgAdditional.DataSource = null;
			ClearTable ("Cursors");
			ClearTable ("Statistics");
		}
		
		/// <summary>
		/// Matches field names case-insensitively and returns localized captions; any unknown name
		/// comes back unchanged. NAME and STAT_NAME share one caption, and ADDRESS reuses the SQL
		/// address caption.
		/// </summary>
		protected override string GetColumnName(string fieldName)
		{
			if (string.Compare(fieldName, "INSTANCE_NAME", true) == 0)
				return OracleSR.InstanceName;
			else if (string.Compare(fieldName, "USERNAME", true) == 0)
				return OracleSR.UserName;
			else if (string.Compare(fieldName, "SID", true) == 0)
				return OracleSR.Sid;
			else if (string.Compare(fieldName, "SERIAL#", true) == 0)
				return OracleSR.Serial;
			else if (string.Compare(fieldName, "OSUSER", true) == 0)
				return OracleSR.OSUser;
			else if (string.Compare(fieldName, "STATUS", true) == 0)
				return GlossaryRes.Status;
			else if (string.Compare(fieldName, "MACHINE", true) == 0)
				return OracleSR.Machine;
			else if (string.Compare(fieldName, "PROGRAM", true) == 0)
				return GlossaryRes.Program;
			else if (string.Compare(fieldName, "SCHEMANAME", true) == 0)
				return OracleSR.SchemaName;
			else if (string.Compare(fieldName, "SQL_ADDRESS", true) == 0)
				return OracleSR.SqlAddress;
			else if (string.Compare(fieldName, "SQL_HASH_VALUE", true) == 0)
				return OracleSR.SqlHashValue;
			else if (string.Compare(fieldName, "LOGON_TIME", true) == 0)
				return OracleSR.LogonTime;
			else if (String.Compare(fieldName, "ADDRESS", true) == 0)
				return OracleSR.SqlAddress;
			else if (String.Compare(fieldName, "NAME", true) == 0 || String.Compare(fieldName, "STAT_NAME", true) == 0)
				return OracleSR.Name;
			else if (String.Compare(fieldName, "VALUE", true) == 0)
				return GlossaryRes.Value;
			else if (String.Compare(fieldName, "SQL_TEXT", true) == 0)
				return GlossaryRes.Query;
			else if (String.Compare(fieldName, "CURSOR_TYPE", true) == 0)
				return GlossaryRes.Type;
			else if (String.Compare(fieldName, "CLASS_NAME", true) == 0)
				return OracleSR.ClassName;
			else return fieldName;
		}
		
		/// <summary>
		/// Field names are compared case-sensitively here, which works because Oracle returns
		/// unquoted column names and aliases in upper case, so class_name arrives as CLASS_NAME.
		/// </summary>
		protected override void CustomizeColumns(string tableName)
		{
			if (tableName.Equals ("Sessions"))
			{
				foreach (GridColumn column in this.dgSessionsView.Columns)
				{
					if (column != null)
					{
						column.Caption = GetColumnName (column.FieldName);
                        // OracleDate columns get an editor from the provider's repository item
                        // factory and a custom sort mode; they are sized to fit only in the short
                        // session list.
                        if (column.ColumnType == typeof(OracleDate))
                        {
                            column.ColumnEdit = ServiceManager.GetContainer(ConnectionSupport.Provider).Resolve<IRepositoryItemFactory>().CreateRepositoryEditor(RepositoryEditorType.RepositoryProvider, column.ColumnType);
                            column.SortMode = ColumnSortMode.Custom;
                            
                            if (!fullSessions)
                                column.BestFit();
                        }
					}
				}
			}
			else if (tableName.Equals ("Cursors"))
			{
				foreach (GridColumn column in this.dgAdditionalView.Columns)
				{
					if (column != null)
						if ((column.FieldName == "SQL_TEXT") || (column.FieldName == "CURSOR_TYPE") || (column.FieldName == "INSTANCE_NAME"))
						{
							column.Caption = GetColumnName (column.FieldName);
							column.BestFit ();
						}
						else
							column.Visible = false;
				}
			}
			else if (tableName.Equals ("Statistics"))
			{
				foreach (GridColumn column in this.dgAdditionalView.Columns)
				{
					if (column != null)
						if ((column.FieldName == "CLASS_NAME") || (column.FieldName == "STAT_NAME") || (column.FieldName == "VALUE") || (column.FieldName == "INSTANCE_NAME"))
						{
							column.Caption = GetColumnName (column.FieldName);
							column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
							column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
						}
						else
							column.Visible = false;
				}
			}
		}
		
		protected override void ActionKillSession()
		{
			// Killing a session uses the same confirm, execute and refresh path as disconnecting,
			// with the Kill form of the statement.
			ActionDisconnectSession (DisconnectSessionKind.Kill);
		}
		
		protected override void ActionKillUser()
		{
			ActionKillUsers ();
		}

		/// <summary>
		/// Handles an exception that occurs during execution and returns a corresponding message.
		/// </summary>
		/// <param name="exception">Exception that occurs during execution.</param>
		/// <returns>An exception with a corresponding message.</returns>
		protected override Exception ProcessError (Exception exception)
		{
			if (exception is OracleException && ((OracleException) exception).Code == 942) //942: ORA-00942: table or view does not exist
				return new MessageException(OracleSR.NoPrivilegesToManageSesessions, exception);

			return base.ProcessError (exception);
		}

		/// <summary>
		/// Builds SQL_FULLTEXT for the Cursors table of dataSet when the cursor query returns only
		/// the first 60 characters of SQL_TEXT. It collects distinct hash values, reads their text
		/// pieces in batches, and writes the joined text into the new column.
		/// </summary>
		private void FillSqlText(DataTable table, string instId)
		{
			table = dataSet.Tables["Cursors"];
			// The column is appended last; the final loop writes to Columns.Count - 1 and relies
			// on that position.
			table.Columns.Add("SQL_FULLTEXT", typeof(string));

			// Duplicates are dropped, keeping the order of first appearance, so each hash is
			// queried once even when it is both the current query and an open cursor.
			List<string> hashValues = new List<string>();
			foreach (DataRow row in table.Rows)
			{
				object hashValue = row["hash_value"];
				if (hashValue != DBNull.Value)
				{
					string key = hashValue.ToString();
					if (!hashValues.Contains(key))
						hashValues.Add(key);
				}
			}

			Dictionary<string, string> sqlTexts = new Dictionary<string, string>();
			int batchSize = 500;
			int remainder;
			// The remainder goes into the last batch, so a batch can hold up to 999 values. For
			// example, 1234 hashes give 2 remainder 234, so batches of 500 and 734; 234 hashes
			// give 0 remainder 234, raised to one batch of 234; no hashes run no query.
			int batchCount = Math.DivRem(hashValues.Count, batchSize, out remainder);
			if (batchCount == 0 && remainder > 0)
				batchCount++;

			for (int batch = 0; batch < batchCount; batch++)
			{
				// Every batch but the last takes 500 values; the last takes whatever is left.
				int count = batch + 1 < batchCount ? batchSize : hashValues.Count - batchSize * batch;
				StringBuilder hashList = new StringBuilder();
				for (int i = 0; i < count; i++)
				{
					hashList.Append(hashValues[batch * batchSize + i]);
					if (i < count - 1)
						hashList.Append(",");
				}

				// Hash values are numbers, so they are joined into the IN list unquoted; ordering
				// by HASH_VALUE, PIECE lets the reader rebuild each text from consecutive rows.
				string query = string.Format(CultureInfo.InvariantCulture, InstanceCount > 1 ?
					@"SELECT
  HASH_VALUE, SQL_TEXT AS PIECE_SQL_TEXT
FROM GV$SQLTEXT_WITH_NEWLINES
WHERE HASH_VALUE IN ({0}) AND INST_ID = {1}
ORDER BY HASH_VALUE, PIECE" :
					@"SELECT
  HASH_VALUE, SQL_TEXT AS PIECE_SQL_TEXT
FROM V$SQLTEXT_WITH_NEWLINES
WHERE HASH_VALUE IN ({0})
ORDER BY HASH_VALUE, PIECE",
					hashList.ToString(),
					instId);

				// Pieces are appended until the hash changes. For rows (h1,'SELECT '),(h1,'1 FROM
				// DUAL'),(h2,'BEGIN'), the entry for h1 becomes 'SELECT 1 FROM DUAL' when h2
				// arrives, and h2 is stored after the loop. Trailing NUL characters and spaces are
				// trimmed.
				GetData(query, delegate(IDataReader reader)
				{
					StringBuilder text = new StringBuilder();
					string currentHash = null;
					while (reader.Read())
					{
						string hash = reader.GetString(0);
						if (currentHash != null && text.Length > 0 && hash != currentHash)
						{
							sqlTexts[currentHash] = text.ToString().TrimEnd('\0', ' ');
							text.Length = 0;
						}
						text.Append(reader.GetString(1));
						currentHash = hash;
					}
					if (currentHash != null && text.Length > 0)
						sqlTexts[currentHash] = text.ToString().TrimEnd('\0', ' ');
				});
			}

			// Rows whose hash returned no text get an empty string, and rows with a DBNull hash
			// are left as they are. AcceptChanges then marks all rows unchanged.
			foreach (DataRow row in table.Rows)
			{
				object hashValue = row["hash_value"];
				if (hashValue != DBNull.Value)
				{
					string key = hashValue.ToString();
					row[table.Columns.Count - 1] = sqlTexts.ContainsKey(key) ? sqlTexts[key] : string.Empty;
				}
			}
			table.AcceptChanges();
		}

		private string KillAndDisconnectSessionAlterSql (DisconnectSessionKind kind, string sid, string serial, string instId = null)
		{
            string sqlText = kind == DisconnectSessionKind.Kill
                                 ? instId == null
                                       ? "ALTER SYSTEM KILL SESSION '{0}, {1}'"
                                       : "ALTER SYSTEM KILL SESSION '{0}, {1}, @{2}'"
                                 : "ALTER SYSTEM DISCONNECT SESSION '{0}, {1}' POST_TRANSACTION";

            return string.Format(CultureInfo.InvariantCulture, sqlText, sid, serial, instId);
        }


		private void ActionDisconnectSession(DisconnectSessionKind kind)
		{
			bool changed = false;
			// While inAction is true, UpdateButtons keeps the session items disabled; the finally
			// block clears it even when the statement fails.
			inAction = true;
			try
			{
				if (dgSessionsView.FocusedRowHandle != Int32.MinValue)
				{
                    string message = kind == DisconnectSessionKind.Kill ? SR.SessionManagerKillSession : OracleSR.SessionManagerDisconnectSession;
				    if (ServiceManager.Messages.AskQuestion(this, message, SR.SessionManager))
					{
						changed = true;
			            string sid = dgSessionsView.GetRowCellValue(dgSessionsView.FocusedRowHandle, "SID").ToString();
			            string serial = dgSessionsView.GetRowCellValue(dgSessionsView.FocusedRowHandle, "SERIAL#").ToString();
			            // INST_ID exists in the Sessions table only for the multi-instance
			            // queries, so its presence decides whether the kill names an instance.
			            string instId = dataSet.Tables["Sessions"].Columns["INST_ID"] != null
			                                ? dgSessionsView.GetRowCellValue(dgSessionsView.FocusedRowHandle, "INST_ID").ToString()
			                                : null;

	                    string sql = KillAndDisconnectSessionAlterSql(kind, sid, serial, instId);
				        ExecuteNonQuery (sql);
					}
				}
			}
			finally
			{
				inAction = false;
			}
			// Refreshes only when the user confirmed and the statement did not throw; after an
			// exception the error propagates once inAction is cleared.
			if (changed)
				UpdateManager ();
		}
		
		private void ActionKillUsers()
		{
			bool changed = false;
			inAction = true;
			try
			{
				if (dgSessionsView.FocusedRowHandle != Int32.MinValue)
				{
					string userName = dgSessionsView.GetRowCellValue(dgSessionsView.FocusedRowHandle, "USERNAME").ToString();
                    string message = SR.SessionManagerKillUser;
					// The confirmation text is formatted with the focused row's user name.
					if (ServiceManager.Messages.AskQuestion(this, string.Format(CultureInfo.CurrentCulture, message, userName), SR.SessionManager))
					{
						changed = true;
                        // Rows are read from the DataTable, not the grid, so grid filters do not
                        // limit which sessions of that user are killed. The kill names no
                        // instance, and the loop stops at the first statement that throws.
                        foreach (DataRow row in dataSet.Tables["Sessions"].Rows)
                        {
                            object value = row["USERNAME"];

                            if (value != null && value != DBNull.Value && value.ToString() == userName)
                            {
                                string sql = KillAndDisconnectSessionAlterSql(DisconnectSessionKind.Kill, row["SID"].ToString(), row["SERIAL#"].ToString());
                                ExecuteNonQuery(sql);
                            }
                        }
					}
				}
			}
			finally
			{
				inAction = false;
			}
			if (changed)
				UpdateManager ();
		}
		
		/// <summary>
		/// Same confirm, execute and refresh pattern as the other actions. For sid 123, serial 4567
		/// and enable, it runs BEGIN SYS.DBMS_SYSTEM.SET_SQL_TRACE_IN_SESSION(123, 4567, true);
		/// END;.
		/// </summary>
		private void ActionTraceSession(bool enable)
		{
			bool changed = false;
			inAction = true;
			try
			{
				if (dgSessionsView.FocusedRowHandle != Int32.MinValue)
				{
					string message = enable ? OracleSR.SessionManagerTraceEnable : OracleSR.SessionManagerTraceDisable;
					if (ServiceManager.Messages.AskQuestion(this, message, SR.SessionManager))
					{
						changed = true;
			            string sid = dgSessionsView.GetRowCellValue(dgSessionsView.FocusedRowHandle, "SID").ToString();
			            string serial = dgSessionsView.GetRowCellValue(dgSessionsView.FocusedRowHandle, "SERIAL#").ToString();
	                    string sql = string.Format("BEGIN SYS.DBMS_SYSTEM.SET_SQL_TRACE_IN_SESSION({0}, {1}, {2}); END;", sid, serial, enable ? "true" : "false");
				        ExecuteNonQuery (sql);
					}
				}
			}
			finally
			{
				inAction = false;
			}
			if (changed)
				UpdateManager ();
		}

		/// <summary>
		/// Puts the focused cursor's full text into the SQL text editor through SetSqlText. On
		/// servers from 100000 on, SQL_FULLTEXT arrives as an OracleLob; older servers hold the
		/// string built by FillSqlText(table, instId). Any exception while reading shows empty
		/// text.
		/// </summary>
		private void FillSqlText ()
		{
			if ((dgAdditionalView.FocusedRowHandle != Int32.MinValue) && (!dgAdditionalView.IsGroupRow (dgSessionsView.FocusedRowHandle)))
			{
                try
                {
                    if (ConnectionSupport.ServerInformation.ServerVersionNumber >= 100000)
                    {
                        OracleLob lob = (OracleLob)dgAdditionalView.GetRowCellValue(dgAdditionalView.FocusedRowHandle, "SQL_FULLTEXT");
                        SetSqlText(lob.IsNull ? null : lob.ToString());
                    }
                    else
                    {
                        SetSqlText(dgAdditionalView.GetRowCellValue(dgAdditionalView.FocusedRowHandle, "SQL_FULLTEXT") as string);
                    }
			    }
                catch
                {
                    SetSqlText(string.Empty);
                }
			}
            else
            {
                SetSqlText(string.Empty);
            }
		}
		
		/// <summary>
		/// Only a Statistics binding is captured; each call appends one ColumnInfo per column to
		/// cInfo, which RestoreColumnParams clears.
		/// </summary>
		private void FillColumnParams()
		{
			if (this.dgAdditional.DataSource != null)
				if (((DataTable) this.dgAdditional.DataSource).TableName == "Statistics")
				{
					if (cInfo == null)
						cInfo = new ArrayList();
					foreach (GridColumn column in this.dgAdditionalView.Columns)
						cInfo.Add (new ColumnInfo (column));
				}
		}
		
		/// <summary>
		/// Cursors: focus the row with the remembered hash, or the first row if none matches.
		/// Statistics: apply the saved column state by position when the column count is unchanged,
		/// stopping at the first Update that returns false, then focus the remembered statistic.
		/// </summary>
		private void RestoreColumnParams()
		{
			if (this.dgAdditional.DataSource != null)
			{
				if (((DataTable) this.dgAdditional.DataSource).TableName == "Cursors")
				{
					if (mHashValue != null)
					{
						DataTable table = dataSet.Tables["Cursors"];
						int i = GetRowIndex (table, "HASH_VALUE", mHashValue);
                        
						mHashValue = (i == -1) ? null : table.Rows[i]["HASH_VALUE"];
						// GetRowHandle turns the DataTable index into a grid row handle, which can
						// differ once the view is sorted or grouped.
						i = dgAdditionalView.GetRowHandle (i == -1 ? 0 : i);
						this.dgAdditionalView.FocusedRowHandle = i;
					}
				}
                else if (cInfo != null && ((DataTable)this.dgAdditional.DataSource).TableName == "Statistics")
				{
					if (this.dgAdditionalView.Columns.Count == cInfo.Count)
						for (int i = 0; i < this.dgAdditionalView.Columns.Count; i++)
							if (!((ColumnInfo) cInfo[i]).Update (this.dgAdditionalView.Columns[i]))
								break;
					// Cleared even when the counts differed, so old snapshots never apply to a
					// later binding.
					cInfo.Clear ();
					if (value != null)
					{
						DataTable table = dataSet.Tables["Statistics"];
						int i = GetRowIndex (table, "STAT_NAME", value);
						value = (i == -1) ? null : table.Rows[i]["STAT_NAME"];
						i = dgAdditionalView.GetRowHandle (i == -1 ? 0 : i);
						this.dgAdditionalView.FocusedRowHandle = i;
					}
				}
			}
		}

		/// <summary>
		/// Column headers, hidden by the designer, appear only while the shared grid has a data
		/// source.
		/// </summary>
		private void dgSources_DataSourceChanged(object sender, EventArgs e)
		{
			dgAdditionalView.OptionsView.ShowColumnHeaders = (this.dgAdditional.DataSource != null);
		}
		
		private void btDisconnectSession_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ActionDisconnectSession (DisconnectSessionKind.Disconnect);
		}
		
		private void btTraceEnable_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ActionTraceSession (true);
		}
		
		private void btTraceDisable_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ActionTraceSession (false);
		}

		/// <summary>
		/// Cells holding byte arrays are shown as hexadecimal text; all other cells keep their
		/// default display.
		/// </summary>
		private void dgView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			byte[] bytes = (e.CellValue as byte[]);
			if (bytes != null)
				e.DisplayText = MiscUtils.ToHex(bytes, false);
		}
		
		private void tabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
		{
			// The handler is detached while the grid is reparented, so focus changes during the
			// move do not record rows; the page's data is then loaded and bound.
			dgAdditionalView.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler (this.dgAdditionalView_FocusedRowChanged);
			try
			{
			    ReInitAdditionControls();
			}
			finally
			{
				dgAdditionalView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler (this.dgAdditionalView_FocusedRowChanged);
			}
			

			UpdateAdditional();

			AfterUpdateAdditional ();
		}

        /// <summary>
        /// Adding the grid to another parent's Controls removes it from its previous parent, so it
        /// sits in pnAreaCursors on page 0 and directly on tpStatistics on page 1; any other index
        /// leaves it where it is.
        /// </summary>
        private void ReInitAdditionControls()
        {
            switch (tcAdditional.SelectedTabPageIndex)
            {
                case 0:
                    this.pnAreaCursors.Controls.Add(this.dgAdditional);
                    break;
                case 1:
                    this.tpStatistics.Controls.Add(this.dgAdditional);
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// Hooked to the splitter's Paint event; it fills the splitter with the control color and
		/// draws a dark border.
		/// </summary>
		private void pnAreaCursors_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.FillRectangle (SystemBrushes.Control, 0, 0, splitterCursors.Width - 1, splitterCursors.Height - 1);

			Pen pen = new Pen (SystemColors.ControlDark, 1F);
			e.Graphics.DrawRectangle (pen, 0, 0, splitterCursors.Width - 1, splitterCursors.Height - 1);
		}

		/// <summary>
		/// On Cursors, shows the focused cursor's text and remembers its hash; on Statistics,
		/// remembers the focused STAT_NAME. RestoreColumnParams later uses both values.
		/// </summary>
		private void dgAdditionalView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			if (tcAdditional.SelectedTabPageIndex == 0)
			{
				FillSqlText ();
				if (dgAdditionalView.FocusedRowHandle != Int32.MinValue)
					mHashValue = dgAdditionalView.GetRowCellValue(dgAdditionalView.FocusedRowHandle, "HASH_VALUE");
			}

            if (tcAdditional.SelectedTabPageIndex == 1 && (dgAdditionalView.FocusedRowHandle != Int32.MinValue))
				value = dgAdditionalView.GetRowCellValue(dgAdditionalView.FocusedRowHandle, "STAT_NAME");
		}

        #region Window Designer Generated Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit dispose; the base
            // class handles the rest.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btDisconnectSession = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
            this.miDisconnectSession = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
            this.btTraceEnable = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
            this.miTraceEnable = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
            this.btTraceDisable = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
            this.miTraceDisable = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
            this.tcAdditional = new DevExpress.XtraTab.XtraTabControl();
            this.tpCursors = new DevExpress.XtraTab.XtraTabPage();
            this.tpStatistics = new DevExpress.XtraTab.XtraTabPage();
            this.pnAreaCursors = new System.Windows.Forms.Panel();
            this.splitterCursors = new System.Windows.Forms.Splitter();
            this.dgAdditional = new DevExpress.XtraGrid.GridControl();
            this.dgAdditionalView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.BarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgAdditional)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgAdditionalView)).BeginInit();
            this.tcAdditional.SuspendLayout();
            this.tpCursors.SuspendLayout();
            this.tpStatistics.SuspendLayout();
            this.pnAreaCursors.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgSessionsView
            // 
            this.dgSessionsView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.dgView_CustomDrawCell);
            // 
            // pnAreaAdditional
            // 
            this.pnAreaAdditional.Controls.Add(this.tcAdditional);
            // 
            // BarManager
            // 
            this.BarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.miDisconnectSession,
            this.btDisconnectSession,
            this.miTraceEnable,
            this.btTraceEnable,
            this.miTraceDisable,
            this.btTraceDisable});
            // 
            // ToolBar
            // 
            this.ToolBar.LinksPersistInfo.Insert(2, new DevExpress.XtraBars.LinkPersistInfo(this.btDisconnectSession));
            this.ToolBar.LinksPersistInfo.Insert(4, new DevExpress.XtraBars.LinkPersistInfo(this.btTraceEnable, true));
            this.ToolBar.LinksPersistInfo.Insert(5, new DevExpress.XtraBars.LinkPersistInfo(this.btTraceDisable));
            // 
            // btDisconnectSession
            // 
            this.btDisconnectSession.Caption = "Disconnect Session";
            this.btDisconnectSession.Enabled = false;
            this.btDisconnectSession.Hint = "Disconnect Session";
            this.btDisconnectSession.Id = 17;
            this.btDisconnectSession.Name = "btDisconnectSession";
            this.btDisconnectSession.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btDisconnectSession_Click);
            // 
            // miDisconnectSession
            // 
            this.miDisconnectSession.Caption = "Disconnect Session";
            this.miDisconnectSession.Hint = "Disconnect Session";
            this.miDisconnectSession.Enabled = false;
            this.miDisconnectSession.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btDisconnectSession_Click);
            // 
            // btTraceEnable
            // 
            this.btTraceEnable.Enabled = false;
            this.btTraceEnable.Caption = "Enable SQL Trace";
            this.btTraceEnable.Hint = "Enable SQL Trace";
            this.btTraceEnable.Id = 18;
            this.btTraceEnable.Name = "btTraceEnable";
            this.btTraceEnable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btTraceEnable_Click);
            // 
            // miTraceEnable
            // 
            this.miTraceEnable.Caption = "Enable SQL Trace";
            this.miTraceEnable.Hint = "Enable SQL Trace";
            this.miTraceEnable.Enabled = false;
            this.miTraceEnable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btTraceEnable_Click);
            // 
            // btTraceDisable
            // 
            this.btTraceDisable.Caption = "Disable SQL Trace";
            this.btTraceDisable.Enabled = false;
            this.btTraceDisable.Hint = "Disable SQL Trace";
            this.btTraceDisable.Id = 19;
            this.btTraceDisable.Name = "btTraceDisable";
            this.btTraceDisable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btTraceDisable_Click);
            // 
            // miTraceDisable
            // 
            this.miTraceDisable.Caption = "Disable SQL Trace";
            this.miTraceDisable.Hint = "Disable SQL Trace";
            this.miTraceDisable.Enabled = false;
            this.miTraceDisable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btTraceDisable_Click);
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.Insert(2, new DevExpress.XtraBars.LinkPersistInfo(this.btDisconnectSession));
            this.popupMenu.LinksPersistInfo.Insert(4, new DevExpress.XtraBars.LinkPersistInfo(this.btTraceEnable, true));
            this.popupMenu.LinksPersistInfo.Insert(5, new DevExpress.XtraBars.LinkPersistInfo(this.btTraceDisable));
            // 
            // tcAdditional
            // 
            this.tcAdditional.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcAdditional.Name = "tcAdditional";
            this.tcAdditional.Location = new System.Drawing.Point(4, 4);
            this.tcAdditional.Size = new System.Drawing.Size(568, 144);
            this.tcAdditional.TabIndex = 1;
            this.tcAdditional.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpCursors,
            this.tpStatistics});
            this.tcAdditional.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControl_SelectedPageChanged);
            // 
            // tpCursors
            // 
            this.tpCursors.Controls.Add(this.edSqlText);
            this.tpCursors.Controls.Add(this.splitterCursors);
            this.tpCursors.Controls.Add(this.pnAreaCursors);
            this.tpCursors.Location = new System.Drawing.Point(0, 25);
            this.tpCursors.Name = "tpCursors";
            this.tpCursors.Size = new System.Drawing.Size(562, 118);
            this.tpCursors.Text = "Cursors";
            this.tpCursors.Visible = false;
            // 
            // tpStatistics
            // 
            this.tpStatistics.AutoScroll = true;
            this.tpStatistics.Location = new System.Drawing.Point(0, 25);
            this.tpStatistics.Name = "tpStatistics";
            this.tpStatistics.Size = new System.Drawing.Size(288, 315);
            this.tpStatistics.Text = "Statistics";
            this.tpStatistics.Visible = false;
            // 
            // pnAreaCursors
            // 
            this.pnAreaCursors.AutoScroll = true;
            this.pnAreaCursors.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnAreaCursors.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnAreaCursors.Location = new System.Drawing.Point(0, 0);
            this.pnAreaCursors.Name = "pnAreaCursors";
            this.pnAreaCursors.Size = new System.Drawing.Size(600, 118);
            // 
            // splitterCursors
            // 
            this.splitterCursors.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitterCursors.Location = new System.Drawing.Point(600, 0);
            this.splitterCursors.MinSize = 40;
            this.splitterCursors.Name = "splitterCursors";
            this.splitterCursors.Size = new System.Drawing.Size(4, 118);
            this.splitterCursors.Paint += new System.Windows.Forms.PaintEventHandler(this.pnAreaCursors_Paint);
            // 
            // dgAdditional
            // 
            this.dgAdditional.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgAdditional.DataSource = null;
            this.dgAdditional.EmbeddedNavigator.Name = "";
            this.dgAdditional.Location = new System.Drawing.Point(0, 0);
            this.dgAdditional.MainView = this.dgAdditionalView;
            this.dgAdditional.Name = "dgAdditional";
            this.dgAdditional.Size = new System.Drawing.Size(600, 118);
            this.dgAdditional.TabIndex = 2;
            this.dgAdditional.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dgAdditionalView});
            this.dgAdditional.DataSourceChanged += new System.EventHandler(this.dgSources_DataSourceChanged);
            // 
            // dgAdditionalView
            // 
            this.dgAdditionalView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.dgAdditionalView.GridControl = this.dgAdditional;
            this.dgAdditionalView.Name = "dgAdditionalView";
            this.dgAdditionalView.OptionsBehavior.Editable = false;
            this.dgAdditionalView.OptionsCustomization.AllowColumnMoving = false;
            this.dgAdditionalView.OptionsCustomization.AllowFilter = false;
            this.dgAdditionalView.OptionsCustomization.AllowSort = false;
            this.dgAdditionalView.OptionsNavigation.UseTabKey = false;
            this.dgAdditionalView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.dgAdditionalView.OptionsMenu.EnableColumnMenu = false;
            this.dgAdditionalView.OptionsView.ShowGroupPanel = false;
            this.dgAdditionalView.OptionsView.ShowColumnHeaders = false;
            this.dgAdditionalView.OptionsView.ShowIndicator = false;
            this.dgAdditionalView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.dgAdditionalView_FocusedRowChanged);
            // 
            // timerNavigation
            // 
            this.timerNavigation.Interval = 100;
            this.tcAdditional.ResumeLayout(false);
            this.tpCursors.ResumeLayout(false);
            this.tpStatistics.ResumeLayout(false);
            this.pnAreaCursors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgAdditional)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgAdditionalView)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the literal captions and hints set in InitializeComponent with localized
        /// resource strings, so it must run after InitializeComponent.
        /// </summary>
        private void InitializeResources()
        {
            this.btDisconnectSession.Caption = OracleSessionManagerRes.OracleSessionManager_btDisconnectSession_Caption;
            this.btDisconnectSession.Hint = OracleSessionManagerRes.OracleSessionManager_btDisconnectSession_Hint;
            this.miDisconnectSession.Caption = OracleSessionManagerRes.OracleSessionManager_miDisconnectSession_Caption;
            this.miDisconnectSession.Hint = OracleSessionManagerRes.OracleSessionManager_miDisconnectSession_Hint;
            this.btTraceEnable.Caption = OracleSessionManagerRes.OracleSessionManager_btTraceEnable_Caption;
            this.btTraceEnable.Hint = OracleSessionManagerRes.OracleSessionManager_btTraceEnable_Hint;
            this.miTraceEnable.Caption = OracleSessionManagerRes.OracleSessionManager_miTraceEnable_Caption;
            this.miTraceEnable.Hint = OracleSessionManagerRes.OracleSessionManager_miTraceEnable_Hint;
            this.btTraceDisable.Caption = OracleSessionManagerRes.OracleSessionManager_btTraceDisable_Caption;
            this.btTraceDisable.Hint = OracleSessionManagerRes.OracleSessionManager_btTraceDisable_Hint;
            this.miTraceDisable.Caption = OracleSessionManagerRes.OracleSessionManager_miTraceDisable_Caption;
            this.miTraceDisable.Hint = OracleSessionManagerRes.OracleSessionManager_miTraceDisable_Hint;
            this.tpCursors.Text = OracleSessionManagerRes.OracleSessionManager_tpCursors_Text;
            this.tpStatistics.Text = OracleSessionManagerRes.OracleSessionManager_tpStatistics_Text;
        }
        #endregion
        #endregion
	}
}

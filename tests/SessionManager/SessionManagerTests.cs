/*
 * Exercises the Oracle session manager against V$ views filled in the constructor. The first test
 * opens it from the Database menu and checks the session grid. It then focuses the first session
 * and waits for the detail grid to fill with that session's cursors and statistics, and finally
 * kills the session with a message service that answers every question. The second test reaches
 * the private builder of KILL and DISCONNECT statements through reflection.
 * ServiceManager.Messages is global, so it is saved when the class is built and restored in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Devart.Shell;
using Devart.SytaTor.SessionManager.Oracle;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.SessionManager
{
    /// <summary>
    /// The stand-in's sessions: HR's (running a query, with an open cursor), SCOTT's and a background
    /// one; their statements' texts and HR's statistics.
    /// </summary>
    public class SessionManagerTests : StandInDatabase
    {
        /// <summary>
        /// Saved before any test replaces it, so Dispose can put it back.
        /// </summary>
        private readonly IMessageService messages = ServiceManager.Messages;

        public SessionManagerTests()
        {
            // The session with no user name is left out of the grid. The first session's SQL
            // addresses 111 and 222 name its current and last statements, and its two identical
            // open-cursor rows name one PL/SQL block. Each V$SQL row holds a short text and a full
            // text, and statistics rows exist for two sessions.
            Query(@"INSERT INTO GV$INSTANCE VALUES (1, 'orcl');
                INSERT INTO V$SESSION VALUES ('HR', 21, 301, 'ACTIVE', 'anna', 'host1', 'SytaTor', 'HR', X'0A0B', 111, 222, '2026-12-14 10:00:00'),
                    ('SCOTT', 22, 302, 'INACTIVE', 'bob', 'host2', 'sqlplus', 'SCOTT', NULL, 0, 0, '2026-12-14 11:00:00'),
                    (NULL, 1, 1, 'ACTIVE', 'oracle', 'db', 'PMON', 'SYS', NULL, 0, 0, '2026-12-14 09:00:00');
                INSERT INTO V$SQL VALUES (111, 0, 'SELECT * FROM EMP', 'SELECT * FROM EMP WHERE DEPTNO = 10'),
                    (222, 0, 'UPDATE DEPT SET', 'UPDATE DEPT SET DNAME = ''X'''), (333, 0, 'BEGIN', 'BEGIN pay.run; END;');
                INSERT INTO V$OPEN_CURSOR VALUES (21, 333, 'OPEN PL/SQL'), (21, 333, 'OPEN PL/SQL');
                INSERT INTO V$STATNAME VALUES (6, 'user calls', 1), (9, 'session logical reads', 1);
                INSERT INTO V$SESSTAT VALUES (21, 6, 14), (21, 9, 250), (22, 6, 3);");
        }

        public override void Dispose()
        {
            // Restored before the base disposes, so later tests see the original message service.
            ServiceManager.Messages = messages;
            base.Dispose();
        }

        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>
        /// One string per row, the named fields' values joined by spaces, read through the GridView
        /// so the view's row order counts.
        /// </summary>
        private static string[] Rows(GridControl grid, params string[] fields)
        {
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView;
            return Enumerable.Range(0, view.RowCount).Select(r => string.Join(" ", fields.Select(f => view.GetRowCellValue(r, f)))).ToArray();
        }

        private class Answer : IMessageService
        {
            /// <summary>
            /// Answers yes, so Kill Session goes ahead without a dialog.
            /// </summary>
            public bool AskQuestion(IWin32Window owner, string message, string caption) => true;

            /// <summary>
            /// Rethrows the exception instead of showing a dialog.
            /// </summary>
            public void ShowError(IWin32Window owner, Exception exception) => throw exception;

            public string DefaultCaption => null;

            /// <summary>
            /// Picks the cancel button for any message box.
            /// </summary>
            public int ShowMessage(IWin32Window owner, string message, string caption, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon) => cancelButton;
        }

        [Fact]
        public void SessionManagerListsTheSessions_TheFocusedOnesCursorsComeWithTheirText_StatisticsWithTheirClass_KillAnswersWithTheOutcome()
        {
            Connect();
            using (var window = new MainWindow())
            {
                window.Show();
                var items = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&Database").DropDownItems;
                items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Session Manager").PerformClick();
                var manager = Descendants(window).OfType<OracleSessionManager>().Single();
                GridControl[] grids = Descendants(manager).OfType<GridControl>().ToArray();
                GridControl sessions = grids.Single(g => g.DataSource is System.Data.DataTable t && t.TableName == "Sessions");

                // The session whose USERNAME is NULL is not listed.
                Assert.Equal(new[] { "HR 21 301 ACTIVE", "SCOTT 22 302 INACTIVE" }, Rows(sessions, "USERNAME", "SID", "SERIAL#", "STATUS"));

                var view = (DevExpress.XtraGrid.Views.Grid.GridView)sessions.MainView;
                // Focusing row 0, session 21, starts loading its cursors into the detail grid.
                view.FocusedRowHandle = 0;
                GridControl cursors = grids.Single(g => g != sessions);
                // The detail grid fills in the background, so this waits up to 300 rounds of
                // DoEvents plus a 10 ms sleep, about 3 seconds, until a DataTable arrives.
                for (int i = 0; i < 300 && !(cursors.DataSource is System.Data.DataTable); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // The current statement (111) and the last one (222) come first, then the two
                // identical cursor rows of 333 as a single row, each with V$SQL's short text.
                Assert.Equal(new[] { "CURRENT QUERY SELECT * FROM EMP", "LAST QUERY UPDATE DEPT SET", "OPEN PL/SQL BEGIN" }, Rows(cursors, "CURSOR_TYPE", "SQL_TEXT"));
                // The multiline box shows the current statement's full text, not the short text
                // shown in the grid.
                Assert.Equal("SELECT * FROM EMP WHERE DEPTNO = 10", Descendants(manager).OfType<TextBox>().Single(t => t.Multiline).Text);
                // The second tab reuses the same detail grid for statistics, so the wait below
                // checks the table's name as well.
                Descendants(manager).OfType<DevExpress.XtraTab.XtraTabControl>().Single().SelectedTabPageIndex = 1;
                for (int i = 0; i < 300 && !(cursors.DataSource is System.Data.DataTable t && t.TableName == "Statistics"); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // Statistic class 1 is shown as User, and only session 21's values appear, not
                // session 22's.
                Assert.Equal(new[] { "User user calls 14", "User session logical reads 250" }, Rows(cursors, "CLASS_NAME", "STAT_NAME", "VALUE"));

                // Set before the click, because Kill asks for confirmation.
                ServiceManager.Messages = new Answer();
                var error = new StringWriter();
                TextWriter previous = Console.Error;
                // The old writer is put back in finally even if the click throws.
                Console.SetError(error);
                try
                {
                    Descendants(manager).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Kill Session").PerformClick();
                }
                finally
                {
                    Console.SetError(previous);
                }
                // SQLite cannot parse ALTER SYSTEM, so the kill that reaches the database comes
                // back as a syntax error.
                Assert.Contains("syntax error", error.ToString());
            }
        }

        [Fact]
        public void KillAndDisconnectBuildTheirStatementsForTheSessionAndInstance()
        {
            // The builder and its nested enum are private, so they are reached by reflection, and
            // the enum values are made with Enum.Parse.
            MethodInfo build = typeof(OracleSessionManager).GetMethod("KillAndDisconnectSessionAlterSql", BindingFlags.NonPublic | BindingFlags.Instance);
            Type kind = typeof(OracleSessionManager).GetNestedType("DisconnectSessionKind", BindingFlags.NonPublic);
            using (var manager = new OracleSessionManager())
            {
                // The arguments are kind, SID, serial and instance; with no instance the quoted
                // pair stays '12, 345'.
                Assert.Equal("ALTER SYSTEM KILL SESSION '12, 345'", build.Invoke(manager, new[] { Enum.Parse(kind, "Kill"), "12", "345", null }));
                // An instance number is appended as ', @2' inside the quotes.
                Assert.Equal("ALTER SYSTEM KILL SESSION '12, 345, @2'", build.Invoke(manager, new[] { Enum.Parse(kind, "Kill"), "12", "345", "2" }));
                // Disconnect leaves out the instance even when one is given, and ends with
                // POST_TRANSACTION.
                Assert.Equal("ALTER SYSTEM DISCONNECT SESSION '12, 345' POST_TRANSACTION", build.Invoke(manager, new[] { Enum.Parse(kind, "Disconnect"), "12", "345", "2" }));
            }
        }
    }
}

/*
 * Drives an ISqlExecutor resolved from the Oracle provider's container against the database file
 * set up by StandInDatabase. The test class serves as the executor's IErrorProvider, so every
 * reported message becomes one string in _errors of the form "category line: description", which
 * the assertions parse. The tests cover how a script is split into statements, how the run stops
 * at the first error, the warning for a DELETE without WHERE, and the UI path: New SQL, Execute
 * and Close through MainWindow's menus.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using Xunit;

namespace SytaTor.Tests.Sql
{
    public class SqlExecutionTests : StandInDatabase, IErrorProvider
    {
        /// <summary>
        /// Filled only by AddError, one entry per reported message, in the order they are reported.
        /// </summary>
        private readonly List<string> _errors = new List<string>();

        public IError AddError(ErrorCategory category, string description, string help, object source)
        {
            // The source is expected to be a TextSpan; its StartLine becomes the number that the
            // tests split back out of the string.
            _errors.Add($"{category} {((TextSpan)source).StartLine}: {description}");
            // No IError object is kept, so null is returned.
            return null;
        }

        /// <summary>
        /// Navigation is not used in these tests, so it is refused and NavigateToError does
        /// nothing.
        /// </summary>
        public bool CanNavigate(IError error) => false;

        public void NavigateToError(IError error) { }

        public void OnRemoveError(IError error) { }

        /// <summary>
        /// Every call makes a new connection through Connect and a new executor. Callers attach
        /// their events before calling Start.
        /// </summary>
        private ISqlExecutor CreateExecutor(string sql)
        {
            ISqlExecutor executor = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<ISqlExecutor>();
            executor.ConnectionSupport = Connect().ConnectionSupport;
            executor.Sql = sql;
            executor.ErrorProvider = this;
            return executor;
        }

        [Fact]
        public void CleanScriptRuns_ItsRowsLandInTheDatabaseAndComeBackAsTables()
        {
            var tables = new List<DataTable>();
            ISqlExecutor executor = CreateExecutor(string.Join("\n",
                "-- a new department",
                "INSERT INTO DEPT VALUES (30, 'SALES; AND /* MARKETING */') ;",
                "INSERT INTO DEPT",
                "VALUES (40, 'OPERATIONS')",
                "/",
                "/* all of them */ SELECT DNAME FROM DEPT WHERE DEPTNO > 20 ORDER BY DEPTNO;",
                "COMMIT;"));
            executor.AfterDataTableOpened += (s, e) => tables.Add(e.Table);
            executor.Start(true);

            Assert.Equal(new[] { "10|ACCOUNTING", "20|RESEARCH", "30|SALES; AND /* MARKETING */", "40|OPERATIONS" }, Query("SELECT * FROM DEPT ORDER BY DEPTNO"));
            Assert.Equal(new[] { "SALES; AND /* MARKETING */", "OPERATIONS" }, tables.Single().Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal(new[] { 2, 3, 6, 7 }, _errors.Select(e => int.Parse(e.Split(' ', ':')[1])));
            Assert.All(_errors, e => Assert.StartsWith("Message", e));
            // A semicolon inside a q'[...]' literal does not end the statement, and the closing
            // semicolon is left out of each statement's Text.
            Assert.Equal(new[] { "INSERT INTO log VALUES (q'[it's; x]')", "SELECT 1 FROM dual" }, SqlScriptSplitter.Split("INSERT INTO log VALUES (q'[it's; x]');\nSELECT 1 FROM dual;").Select(s => s.Text));
        }

        /// <summary>
        /// A PL/SQL block, which the stand-in can't run, goes to the server whole, up to its '/'.
        /// </summary>
        [Fact]
        public void AnErrorEndsTheRunAtItsStatementsLine()
        {
            CreateExecutor("DELETE FROM DEPT WHERE DEPTNO = 10;\nBEGIN\n  DELETE FROM DEPT WHERE DEPTNO = 20;\nEND;\n/\nDELETE FROM DEPT WHERE DEPTNO = 20;").Start(true);

            Assert.Equal(new[] { "20|RESEARCH" }, Query("SELECT * FROM DEPT"));
            Assert.Equal(2, _errors.Count);
            Assert.StartsWith("Error 2: ", _errors[1]);
        }

        [Fact]
        public void DeleteWithoutWhereIsStoppedBeforeTheRun_TheUserMayGoOn()
        {
            ISqlExecutor executor = CreateExecutor("INSERT INTO DEPT VALUES (30, 'SALES');\nDELETE FROM DEPT;");

            var warning = Assert.Throws<ExecutionWarningException>(() => executor.Start(true));
            Assert.Equal("DELETE without WHERE: table DEPT, line 2.", warning.Message);
            Assert.Equal(2, Query("SELECT * FROM DEPT").Count);

            // With warnings ignored, Start on the same executor runs both statements: the insert,
            // then the delete of every row.
            executor.IgnoreExecutionWarnings = true;
            executor.Start(true);
            Assert.Empty(Query("SELECT * FROM DEPT"));
        }

        [Fact]
        public void NewSqlDocumentExecutesOnTheDefaultConnection_TheRowsShowInAGrid()
        {
            // The hr connection is created before the window opens, so the new document has a
            // connection to execute on.
            Connect();
            using (var window = new MainWindow())
            {
                window.Show();
                ClickMenu(window, "&File", "New SQL");
                var document = (SqlDocument)ServiceManager.Documents.ActiveDocument;
                Assert.Equal("SQL1.sql", document.Name);
                document.Script = "UPDATE DEPT SET DNAME = 'FINANCE' WHERE DEPTNO = 10;\nSELECT * FROM DEPT ORDER BY DEPTNO;";
                ClickMenu(window, "&Database", "Execute");

                // Execution does not finish inside the click, so messages are pumped every 10 ms
                // for at most 3000 rounds, about 30 seconds. The extra DoEvents afterwards lets
                // the grid show the results.
                for (int i = 0; document.IsExecuting && i < 3000; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Application.DoEvents();
                DataGridView grid = Descendants(document).OfType<DataGridView>().FirstOrDefault();
                Assert.NotNull(grid);
                // The UPDATE turned row 10 into FINANCE, and the SELECT returns both rows ordered
                // by DEPTNO.
                Assert.Equal(new[] { "FINANCE", "RESEARCH" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["DNAME"].Value));
            }
        }

        [Fact]
        public void ClosingTheFocusedDocumentLeavesTheOthersOpen()
        {
            using (var window = new MainWindow())
            {
                window.Show();
                ClickMenu(window, "&File", "New SQL");
                ClickMenu(window, "&File", "New SQL");
                // The second document is the selected tab. Focusing its editor makes Close act on
                // it, which leaves only SQL1.sql open.
                Descendants(window.Documents.SelectedTab).OfType<TextBox>().Single().Focus();
                ClickMenu(window, "&File", "Close");
                Assert.Equal(new[] { "SQL1.sql" }, window.Documents.TabPages.Cast<TabPage>().Select(p => p.Text));
            }
        }

        /// <summary>
        /// Single throws if the menu or the item is missing or appears twice, which fails the
        /// calling test.
        /// </summary>
        private static void ClickMenu(MainWindow window, string menu, string item)
        {
            var items = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == menu).DropDownItems;
            items.OfType<ToolStripMenuItem>().Single(i => i.Text == item).PerformClick();
        }

        /// <summary>
        /// Recursive, depth-first, each control before its children; the starting control itself is
        /// not included.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}

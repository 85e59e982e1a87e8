/*
 * Drives comparison documents through the shell as a user would. Each test copies the loaded
 * database file to target.db, changes the copy with SQL, writes a project naming both databases,
 * and opens it inside a shown MainWindow through the document factory picked for the project's
 * extension. ServiceManager.Messages is swapped for a collector, so anything the UI would show in
 * a message box becomes text the assertions can check and print. Differences reduces the object
 * grid to one sorted string, so all states are checked in a single assertion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.UI;
using SytaTor.Tests.DataGeneration;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.Compare
{
    /// <summary>
    /// A schema comparison document opened from its project (.scomp, as File › Open File… opens it):
    /// the stand-in's HR (StandInSchemas.sql) compared with a copy lacking the table DEPARTMENTS and
    /// having EMPLOYEES.LAST_NAME longer; the grid lists each object with its state, the focused
    /// one's two definitions side by side, the synchronization script makes the target like the
    /// source, and the project saved again reopens to the same result.
    /// </summary>
    public class ComparisonDocumentTests : StandInDatabase
    {
        /// <summary>
        /// The messages service in place when the test is built. Dispose puts it back; without
        /// that, later tests would keep reporting into this test's collector.
        /// </summary>
        private readonly IMessageService messages = ServiceManager.Messages;
        /// <summary>
        /// Collects the texts of messages the UI shows. Each test asserts it is still empty after
        /// opening and after each action, and joins the texts into the failure message so an
        /// unexpected error is visible.
        /// </summary>
        private readonly DataGenerationDocumentTests.Messages shown = new DataGenerationDocumentTests.Messages();

        public ComparisonDocumentTests()
        {
            // Loads the HR schema into the default database before any test copies it, so source
            // and target start out the same and differ only by what each test changes.
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documenter", "StandInSchemas.sql")));
        }

        [Fact]
        public void AProjectOpensComparesListsTheObjectsAndSynchronizesTheTarget()
        {
            string target = Path.Combine(Dir, "target.db");
            // The copy is taken after the schema is loaded, so it holds HR too; from here on, only
            // the target is changed.
            System.IO.File.Copy(File, target);
            // Removing DEPARTMENTS from the target's catalog and widening LAST_NAME from 25 to 50
            // gives the two non-equal rows asserted below.
            Query(@"DELETE FROM ALL_OBJECTS WHERE OWNER = 'HR' AND OBJECT_NAME = 'DEPARTMENTS';
                UPDATE ALL_TAB_COLS SET DATA_LENGTH = 50, CHAR_LENGTH = 50 WHERE TABLE_NAME = 'EMPLOYEES' AND COLUMN_NAME = 'LAST_NAME';", target);
            string project = WriteProject(target, "hr.scomp");
            // Set before the window and document exist, so messages raised while the project opens
            // and compares are collected as well.
            ServiceManager.Messages = shown;
            using (var window = new MainWindow())
            {
                window.Show();

                // FindByFile picks the factory by the .scomp extension; the cast fails if a
                // document of another kind comes back.
                var document = (ComparisonDocument<SchemaComparisonObject>)DocumentFactories.FindByFile(project).CreateDocument(project);

                Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
                // The grid shows states as display text ("Only in Source"), not as the engine's
                // enum names. Differences drops Equal rows and sorts ordinally, so DEPARTMENTS
                // comes before EMPLOYEES.
                Assert.Equal("Table DEPARTMENTS: Only in Source, Table EMPLOYEES: Different", Differences(document.Control.Objects));
                // Equal objects are left out of Differences, so one of them is checked directly to
                // show it is still listed.
                Assert.Contains(document.Control.Objects.Rows.Cast<DataRow>(), r => (string)r["SourceName"] == "EMPLOYEES_SEQ" && (string)r["State"] == "Equal");
                var grid = (DevExpress.XtraGrid.GridControl)DataGenerationDocumentTests.Descendants(document.Control).Single(c => c.Name == "mainGrid");
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView;
                // Single requires exactly one EMPLOYEES row. Focusing it makes the two definition
                // panes show that table, which the next two assertions read: 25 in the source, 50
                // in the target.
                view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).Single(h => (string)view.GetDataRow(h)["SourceName"] == "EMPLOYEES");
                Assert.Contains("LAST_NAME VARCHAR2(25)", DataGenerationDocumentTests.Descendants(document.Control).Single(c => c.Name == "sourceDefinition").Text);
                Assert.Contains("LAST_NAME VARCHAR2(50)", DataGenerationDocumentTests.Descendants(document.Control).Single(c => c.Name == "targetDefinition").Text);

                // The script must make the target like the source: it creates the missing table
                // and narrows LAST_NAME back to 25.
                string script = document.Control.Synchronization.BuildScript();
                Assert.Contains("CREATE TABLE HR.DEPARTMENTS (", script);
                Assert.Contains("ALTER TABLE \"HR\".\"EMPLOYEES\" MODIFY (\"LAST_NAME\" VARCHAR2(25));", script);

                string saved = Path.Combine(Dir, "saved.scomp");
                // Saved under a new name and reopened from it; the reopened document must list the
                // same differences as the one it was saved from.
                document.Save(saved);
                var reopened = (ComparisonDocument<SchemaComparisonObject>)DocumentFactories.FindByFile(saved).CreateDocument(saved);
                Assert.Equal(Differences(document.Control.Objects), Differences(reopened.Control.Objects));
                Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
            }
        }

        [Fact]
        public void ADataProjectComparesTheTablesAndShowsTheFocusedTablesRowsByState()
        {
            string target = Path.Combine(Dir, "target.db");
            System.IO.File.Copy(File, target);
            // The target loses the view, loses employee 104, and gets salary 9999 for employee
            // 103.
            Query(@"DELETE FROM ALL_OBJECTS WHERE OBJECT_NAME = 'EMP_DETAILS_VIEW';
                DELETE FROM EMPLOYEES WHERE EMPLOYEE_ID = 104; UPDATE EMPLOYEES SET SALARY = 9999 WHERE EMPLOYEE_ID = 103;", target);
            // The view is removed from the source as well, so it is in neither database and only
            // tables are compared, leaving EMPLOYEES as the one difference.
            Query("DELETE FROM ALL_OBJECTS WHERE OBJECT_NAME = 'EMP_DETAILS_VIEW';");
            string project = WriteProject(target, "hr.dcomp");
            ServiceManager.Messages = shown;
            using (var window = new MainWindow())
            {
                window.Show();

                var document = (ComparisonDocument<DataComparisonObject>)DocumentFactories.FindByFile(project).CreateDocument(project);

                Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
                Assert.Equal("Table EMPLOYEES: Different", Differences(document.Control.Objects));
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.GridControl)DataGenerationDocumentTests.Descendants(document.Control).Single(c => c.Name == "mainGrid")).MainView;
                // The results control holds one grid controller per state, and it follows the
                // table focused in the object grid.
                var results = (Devart.SytaTor.Compare.UI.DataComparison.DataComparisonResultsControl)DataGenerationDocumentTests.Descendants(document.Control).Single(c => c.Name == "results");
                // A table focused after another shows its own rows (columns) in each state's grid.
                foreach (string table in new[] { "DEPARTMENTS", "EMPLOYEES" })
                {
                    // DEPARTMENTS is focused first and EMPLOYEES last, so the grids read below
                    // must have switched to the second table's rows.
                    view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).Single(h => (string)view.GetDataRow(h)["SourceName"] == table);
                }
                Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
                // Going by the assertions below, index 0 holds rows found only in the source and
                // index 2 holds rows that differ.
                DataTable onlyInSource = results.Controllers[0].Rows, different = results.Controllers[2].Rows;
                // Numbers of any type are turned into decimal so they compare with the literals.
                // Strings are excluded because string is IConvertible too. Employee 104, deleted
                // from the target, must be the only row found only in the source.
                Assert.Equal(new object[] { 104m, "Ernst", 6000m, 60m }, onlyInSource.Rows.Cast<DataRow>().Single().ItemArray.Select(v => v is IConvertible && !(v is string) ? Convert.ToDecimal(v) : v));
                // For employee 103, columns 4 and 5 must hold the source salary 9000 and the
                // target salary 9999.
                Assert.Equal(new object[] { 9000m, 9999m }, new[] { different.Rows[0][4], different.Rows[0][5] }.Select(Convert.ToDecimal).Cast<object>());
            }
        }

        [Fact]
        public void ReportSuggestsTheComparisonsNameWithTheChosenReportTypesExtension()
        {
            string target = Path.Combine(Dir, "target.db");
            // Here the view is removed before copying, so the target matches the source and the
            // report is produced for an equal comparison.
            Query("DELETE FROM ALL_OBJECTS WHERE OBJECT_NAME = 'EMP_DETAILS_VIEW';");
            System.IO.File.Copy(File, target);
            string project = WriteProject(target, "cmp.dcomp");
            string reports = Directory.CreateDirectory(Path.Combine(Dir, "reports")).FullName;
            ServiceManager.Messages = shown;
            using (var window = new MainWindow())
            using (var dialogs = new Timer { Interval = 50 })
            {
                window.Show();
                var document = (ComparisonDocument<DataComparisonObject>)DocumentFactories.FindByFile(project).CreateDocument(project);
                // The save dialog is modal: from a timer, which its loop runs, the name it suggests is accepted in another folder.
                string suggested = null;
                // Ticks keep waiting until a visible form other than the main window appears. Its
                // one drop-down combo box holds the file name. Single throws if there is not
                // exactly one.
                dialogs.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Visible);
                    ComboBox name = dialog?.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name != null)
                    {
                        // Stopped first, so a later tick cannot fill in or accept a second dialog.
                        dialogs.Stop();
                        suggested = name.Text;
                        name.Text = Path.Combine(reports, suggested);
                        ((Button)dialog.AcceptButton).PerformClick();
                    }
                };
                // Mono's file dialog opens in the folder it was last in, which an earlier test may have deleted: here, this test's.
                typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", Dir });
                // Started before the click, because PerformClick does not return while the modal
                // dialog is open.
                dialogs.Start();

                ((ToolStrip)DataGenerationDocumentTests.Descendants(document.Control).Single(c => c.Name == "tools")).Items.Cast<ToolStripItem>().Single(i => i.Text == "Report...").PerformClick();

                Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
                // The suggested name is the project's name without its .dcomp extension. The
                // report written must take the .html extension of the chosen report type, and be
                // the only file in the folder.
                Assert.Equal("cmp", suggested);
                Assert.Equal(new[] { "cmp.html" }, Directory.GetFiles(reports).Select(Path.GetFileName));
            }
        }

        /// <summary>
        /// A comparison project of HR on the stand-in (the source) and on the file (the target).
        /// </summary>
        private string WriteProject(string target, string name)
        {
            // Both connections are registered with the shell's connection service, so the project
            // can refer to them by Id. The source uses the default database's connection string,
            // and the target uses the copied file as user hr.
            IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
            IDataConnection source = connections.CreateConnection(new DataConnectionModel { Name = "source", Provider = Constants.OracleProviderId, ConnectionString = ConnectionString }, false);
            IDataConnection destination = connections.CreateConnection(new DataConnectionModel { Name = "target", Provider = Constants.OracleProviderId, ConnectionString = $"Server={target};User Id=hr" }, false);
            string project = Path.Combine(Dir, name);
            // The project pairs schema HR on both sides and marks the pair as included. The same
            // writer serves .scomp and .dcomp projects, since only the extension chooses the
            // document kind.
            System.IO.File.WriteAllText(project, $@"<Comparison>
                <Source Connection=""{source.Id}"" ConnectionName=""source"" Schema=""HR"" />
                <Target Connection=""{destination.Id}"" ConnectionName=""target"" Schema=""HR"" />
                <SchemaMapping SourceDefault=""HR"" TargetDefault=""HR""><Pair Source=""HR"" Target=""HR"" Included=""true"" /></SchemaMapping>
              </Comparison>");
            return project;
        }

        public override void Dispose()
        {
            // Restored before the base class is disposed, so the shared service never points at
            // this test's collector after the test ends.
            ServiceManager.Messages = messages;
            base.Dispose();
        }

        /// <summary>
        /// Drops Equal rows and sorts ordinally, so the string depends only on which objects
        /// differ, whatever order the grid shows them in.
        /// </summary>
        private static string Differences(DataTable objects) => string.Join(", ", objects.Rows.Cast<DataRow>()
            .Where(r => (string)r["State"] != "Equal").Select(r => r["ObjectType"] + " " + r["SourceName"] + ": " + r["State"]).OrderBy(t => t, StringComparer.Ordinal));
    }
}

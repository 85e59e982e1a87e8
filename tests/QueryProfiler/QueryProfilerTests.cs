/*
 * Drives the query profiler end to end, then through its saved history and its comparison of runs.
 * The constructor seeds V$STATNAME with the statistic names that the first test expects back.
 * Profile opens a SQL document from the main menu, turns on profiling mode and executes. It pumps
 * the message loop until the run ends, then finds the profiler control among the document's nested
 * controls. Run and Statistics build history elements by hand, so the serializer and comparison
 * tests need no query. The comparison test swaps the global message service for Errors and puts
 * the previous one back at its end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.QueryProfiler;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.QueryProfiler
{
    /// <summary>
    /// The stand-in's DEPT (two rows) and the session statistics the profiler reads.
    /// </summary>
    public class QueryProfilerTests : StandInDatabase
    {
        public QueryProfilerTests()
        {
            // Each row pairs a statistic number with its name. The profiling test's statistics
            // table lists exactly these four names, so adding or removing a row here changes what
            // that test must expect.
            Query(@"INSERT INTO V$STATNAME VALUES (6, 'execute count', 64), (9, 'opened cursors cumulative', 1),
                (12, 'parse count (total)', 64), (20, 'sorts (memory)', 64);");
        }

        /// <summary>
        /// A pre-order walk: each child is yielded before its own children, and the starting
        /// control itself is left out. It finds controls nested at any depth without depending on
        /// the layout.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>
        /// Menus and items are matched on their exact Text, ampersand mnemonic included. Single
        /// throws if either is missing or duplicated, so a renamed item fails here instead of
        /// clicking nothing.
        /// </summary>
        private static void ClickMenu(MainWindow window, string menu, string item)
        {
            var items = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == menu).DropDownItems;
            items.OfType<ToolStripMenuItem>().Single(i => i.Text == item).PerformClick();
        }

        /// <summary>
        /// Each row becomes one string of the named columns joined by spaces, so a whole table
        /// compares as a string array. A DBNull prints as empty text, which is why the plan's first
        /// row has two spaces: "SELECT STATEMENT", an empty Options value, then "3 2".
        /// </summary>
        private static string[] Rows(DataTable table, params string[] columns) =>
            table.Rows.Cast<DataRow>().Select(r => string.Join(" ", columns.Select(c => r[c]))).ToArray();

        private static SqlProfilerControl Profile(MainWindow window, string script)
        {
            // The new document becomes the active one, so it is read right after the click, before
            // any other document can be opened.
            ClickMenu(window, "&File", "New SQL");
            var document = (SqlDocument)ServiceManager.Documents.ActiveDocument;
            document.Script = script;
            // Profiling mode is switched on before Execute so that this run is the one profiled.
            ClickMenu(window, "&Database", "Query Profiling Mode");
            ClickMenu(window, "&Database", "Execute");
            // Execution goes on while the message loop is pumped. The wait stops after at most
            // 3000 × 10 ms, about 30 seconds, whether or not the run finished, so a hang fails an
            // assertion instead of blocking the test.
            for (int i = 0; document.IsExecuting && i < 3000; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // One more pass of the loop after IsExecuting clears lets pending UI messages be
            // handled before the controls are searched.
            Application.DoEvents();
            return Descendants(document).OfType<SqlProfilerControl>().Single();
        }

        [Fact]
        public void ProfilingModeExecuteGivesThePlanTheStatisticsChangesAndTheTimes()
        {
            Connect();
            using (var window = new MainWindow())
            {
                window.Show();
                SqlProfilerControl profiler = Profile(window, "SELECT * FROM DEPT ORDER BY DNAME;");

                // One execution adds exactly one history element.
                ProfilerHistoryElement run = Assert.Single(profiler.History);
                var plan = (DataTable)run.GetElement(ProfilerElementType.QueryPlan).Data;
                // The columns read are Name, Options, Step and Rows. The full scan is step 1, the
                // sort step 2 and the statement step 3, and each carries DEPT's two rows.
                Assert.Equal(new[] { "SELECT STATEMENT  3 2", "SORT ORDER BY 2 2", "TABLE ACCESS FULL 1 2" }, Rows(plan, "Name", "Options", "Step", "Rows"));
                Assert.Equal("Reads all rows of the table HR.DEPT", plan.Rows[2]["Description"]);
                var statistics = (DataTable)run.GetElement(ProfilerElementType.ServerOutput).Data;
                // These are the run's changes, not session totals: two cursors, two executes, two
                // parses and no sort in memory.
                Assert.Equal(new[] { "opened cursors cumulative 2", "execute count 2", "parse count (total) 2", "sorts (memory) 0" }, Rows(statistics, "VARIABLE_NAME", "VALUE"));
                Assert.Equal(new[] { ProviderSR.ExecutionTime, ProviderSR.FetchTime, ProviderSR.TotalExecutionTime }, Rows((DataTable)run.Properties, "Name"));
                // The plan rows written while profiling are gone once the run ends.
                Assert.Empty(Query("SELECT * FROM PLAN_TABLE"));
            }
        }

        /// <summary>
        /// Builds a stored run with one time property and a one-row plan. Its Description,
        /// ImageIndex and Disabled columns are Hidden. Both tables are named after their
        /// ProfilerElementType, and 0.12f is the run's time.
        /// </summary>
        private static ProfilerHistoryElement Run(DateTime date, DataTable statistics)
        {
            var properties = new DataTable("Properties");
            properties.Columns.Add("Name", typeof(string));
            properties.Columns.Add("Value", typeof(object));
            // The time is stored as the string "0.120000"; the load test expects it back as the
            // decimal 0.12, so the serializer restores a numeric type.
            properties.Rows.Add(ProviderSR.ExecutionTime, "0.120000");
            var plan = new DataTable(ProfilerElementType.QueryPlan.ToString());
            plan.Columns.Add("Name");
            plan.Columns.Add("Description").ColumnMapping = MappingType.Hidden;
            plan.Columns.Add("ImageIndex", typeof(int)).ColumnMapping = MappingType.Hidden;
            plan.Columns.Add("Disabled", typeof(bool)).ColumnMapping = MappingType.Hidden;
            plan.Rows.Add("SELECT STATEMENT", "The query", 5, false);
            return new ProfilerHistoryElement("SELECT * FROM DEPT", date, 0.12f, properties,
                new[] { new ProfilerElement(ProfilerElementType.QueryPlan, plan), new ProfilerElement(ProfilerElementType.ServerOutput, statistics) });
        }

        /// <summary>
        /// Arguments alternate name and value: ("execute count", 2m) gives one row. With no
        /// arguments the result is an empty table that still has both columns. An odd count throws
        /// on the last missing value.
        /// </summary>
        private static DataTable Statistics(params object[] namesAndValues)
        {
            var table = new DataTable(ProfilerElementType.ServerOutput.ToString());
            table.Columns.Add("VARIABLE_NAME", typeof(string));
            table.Columns.Add("VALUE", typeof(decimal));
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                table.Rows.Add(namesAndValues[i], namesAndValues[i + 1]);
            }
            return table;
        }

        [Fact]
        public void SavedHistoryLoadsBackWithItsTypesHiddenPlanColumnsAndOutputErrors()
        {
            DataTable failed = Statistics();
            // An output that failed is an empty table carrying its error text as an extended
            // property.
            failed.ExtendedProperties.Add("Error", "no access");
            string file = Path.Combine(Dir, "history.xml");
            var serializer = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<SqlProfilerHistorySerializer>();
            // Saves two runs, the second one with the failed output.
            serializer.Save(file, new[] { Run(new DateTime(2026, 12, 14, 10, 0, 0), Statistics("execute count", 2m)), Run(new DateTime(2026, 12, 14, 10, 5, 0), failed) });

            IList<ProfilerHistoryElement> history = serializer.Load(file);

            Assert.Equal(2, history.Count);
            // Runs load back in saved order, so the second run's timestamp is at index 1.
            Assert.Equal(new DateTime(2026, 12, 14, 10, 5, 0), history[1].Date);
            // The string "0.120000" loads back as a decimal. It still equals 0.12m because decimal
            // equality ignores trailing zeros.
            Assert.Equal(0.12m, ((DataTable)history[0].Properties).Rows[0]["Value"]);
            var plan = (DataTable)history[0].GetElement(ProfilerElementType.QueryPlan).Data;
            Assert.Equal(new object[] { "SELECT STATEMENT", "The query", 5, false }, plan.Rows[0].ItemArray);
            // Each column's mapping survives the round trip, so the three helper columns stay
            // Hidden.
            Assert.Equal(new[] { MappingType.Element, MappingType.Hidden, MappingType.Hidden, MappingType.Hidden }, plan.Columns.Cast<DataColumn>().Select(c => c.ColumnMapping).ToArray());
            Assert.Equal(new[] { "execute count 2" }, Rows((DataTable)history[0].GetElement(ProfilerElementType.ServerOutput).Data, "VARIABLE_NAME", "VALUE"));
            // The error property round-trips even though the table has no rows.
            Assert.Equal("no access", ((DataTable)history[1].GetElement(ProfilerElementType.ServerOutput).Data).ExtendedProperties["Error"]);
        }

        /// <summary>
        /// Records the text of every error shown. It answers yes to any question, and ShowMessage
        /// returns the cancel button's index, so no prompt blocks the test.
        /// </summary>
        private class Errors : IMessageService
        {
            public readonly List<string> Shown = new List<string>();

            public bool AskQuestion(IWin32Window owner, string message, string caption) => true;

            public void ShowError(IWin32Window owner, Exception exception) => Shown.Add(exception.Message);

            public string DefaultCaption => null;

            public int ShowMessage(IWin32Window owner, string message, string caption, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon) => cancelButton;
        }

        [Fact]
        public void ComparedStatisticsShowTheirChangeFromTheFirstRun_OutputsWithAnErrorDontCompare()
        {
            var errors = new Errors();
            IMessageService messages = ServiceManager.Messages;
            ServiceManager.Messages = errors;
            // The control is resolved from the provider's container rather than taken from a
            // document. Putting it in a shown form gives the tree view, tool strip and grid their
            // handles.
            var profiler = (SqlProfilerControl)ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<IQueryProfilerControl>();
            using (var form = new Form { Controls = { profiler } })
            {
                form.Show();
                profiler.AddHistoryElement(Run(new DateTime(2026, 12, 14, 10, 0, 0), Statistics("consistent gets", 200m, "sorts (rows)", 1000m, "parse count (total)", 0m)));
                profiler.AddHistoryElement(Run(new DateTime(2026, 12, 14, 10, 5, 0), Statistics("consistent gets", 250m, "sorts (rows)", 1005m, "parse count (total)", 3m)));
                TreeView runs = Descendants(profiler).OfType<TreeView>().Single();
                // Both runs are checked for the comparison. Selecting the second run's second
                // child picks the element that the grid then shows, and here that is the
                // statistics.
                runs.Nodes[0].Checked = runs.Nodes[1].Checked = true;
                runs.SelectedNode = runs.Nodes[1].Nodes[1];
                ToolStripItem compare = Descendants(profiler).OfType<ToolStrip>().Single().Items[ProviderSR.ProfilerCompare];
                compare.PerformClick();

                DataGridView grid = Descendants(profiler).OfType<DataGridView>().Single();
                // Column value2 shows the second run's values. Consistent gets went from 200 to
                // 250, (250 − 200) / 200 = +25%. The other two rows show only the bare value: 1000
                // to 1005, and 0 to 3, where there is no base to divide by.
                Assert.Equal(new[] { "250 (+25%)", "1005", "3" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["value2"].FormattedValue));
                Assert.Empty(errors.Shown);

                DataTable failed = Statistics();
                failed.ExtendedProperties.Add("Error", "no access");
                // A third run whose output has an error is added and checked along with the
                // others.
                profiler.AddHistoryElement(Run(new DateTime(2026, 12, 14, 10, 10, 0), failed));
                runs.Nodes[2].Checked = true;
                runs.SelectedNode = runs.Nodes[1].Nodes[1];
                compare.PerformClick();
                // The comparison is refused with one ProfilerCannotCompare message through the
                // message service, and no grid update is asserted.
                Assert.Equal(new[] { ProviderSR.ProfilerCannotCompare }, errors.Shown);
            }
            ServiceManager.Messages = messages;
        }
    }
}

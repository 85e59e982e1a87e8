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
            Query(@"INSERT INTO V$STATNAME VALUES (6, 'execute count', 64), (9, 'opened cursors cumulative', 1),
                (12, 'parse count (total)', 64), (20, 'sorts (memory)', 64);");
        }

        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        private static void ClickMenu(MainWindow window, string menu, string item)
        {
            var items = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == menu).DropDownItems;
            items.OfType<ToolStripMenuItem>().Single(i => i.Text == item).PerformClick();
        }

        private static string[] Rows(DataTable table, params string[] columns) =>
            table.Rows.Cast<DataRow>().Select(r => string.Join(" ", columns.Select(c => r[c]))).ToArray();

        private static SqlProfilerControl Profile(MainWindow window, string script)
        {
            ClickMenu(window, "&File", "New SQL");
            var document = (SqlDocument)ServiceManager.Documents.ActiveDocument;
            document.Script = script;
            ClickMenu(window, "&Database", "Query Profiling Mode");
            ClickMenu(window, "&Database", "Execute");
            for (int i = 0; document.IsExecuting && i < 3000; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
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

                ProfilerHistoryElement run = Assert.Single(profiler.History);
                var plan = (DataTable)run.GetElement(ProfilerElementType.QueryPlan).Data;
                Assert.Equal(new[] { "SELECT STATEMENT  3 2", "SORT ORDER BY 2 2", "TABLE ACCESS FULL 1 2" }, Rows(plan, "Name", "Options", "Step", "Rows"));
                Assert.Equal("Reads all rows of the table HR.DEPT", plan.Rows[2]["Description"]);
                var statistics = (DataTable)run.GetElement(ProfilerElementType.ServerOutput).Data;
                Assert.Equal(new[] { "opened cursors cumulative 2", "execute count 2", "parse count (total) 2", "sorts (memory) 0" }, Rows(statistics, "VARIABLE_NAME", "VALUE"));
                Assert.Equal(new[] { ProviderSR.ExecutionTime, ProviderSR.FetchTime, ProviderSR.TotalExecutionTime }, Rows((DataTable)run.Properties, "Name"));
                Assert.Empty(Query("SELECT * FROM PLAN_TABLE"));
            }
        }
    }
}

/*
 * Drives the invalid-objects list through the main window's menus, grids, buttons and popups, and
 * then through its model directly. The constructor adds HR's procedures, functions, packages and
 * types to ALL_OBJECTS, some INVALID, plus a table and another owner's procedure that must not be
 * listed. The window's background work posts back through a PostedWork context. WaitFor runs that
 * work on the test's thread while pumping messages, so every step after a click first waits for
 * its result. Where the licence refuses an action, the refusal is read from Console.Error, which
 * is redirected for the test and restored in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.CompileManager;
using Devart.SytaTor.CompileManager.Oracle;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.CompileManager
{
    /// <summary>
    /// HR's procedures, functions, packages and types on the stand-in, some invalid, and a table.
    /// </summary>
    public class CompileManagerTests : StandInDatabase
    {
        public CompileManagerTests()
        {
            // PHONES is also listed in ALL_COLL_TYPES, so it shows as ARRAY TYPE PHONES, while
            // ADDRESS, absent there, shows as OBJECT TYPE ADDRESS; the table EMP and SCOTT's
            // OLD_JOB never reach the grids.
            Query(@"INSERT INTO ALL_OBJECTS VALUES ('HR', 'ADD_JOB', 'PROCEDURE', 'INVALID'), ('HR', 'GET_SAL', 'FUNCTION', 'VALID'),
                ('HR', 'PAY', 'PACKAGE', 'VALID'), ('HR', 'PAY', 'PACKAGE BODY', 'INVALID'), ('HR', 'ADDRESS', 'TYPE', 'VALID'),
                ('HR', 'PHONES', 'TYPE', 'INVALID'), ('HR', 'EMP', 'TABLE', 'VALID'), ('SCOTT', 'OLD_JOB', 'PROCEDURE', 'INVALID');
                INSERT INTO ALL_COLL_TYPES VALUES ('HR', 'PHONES', 'VARYING ARRAY');");
        }

        /// <summary>
        /// Preorder walk: each child, then its own descendants, at any depth.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>
        /// The one context that FindInvalidObjects installs and WaitFor drains; Dispose clears it
        /// from the thread.
        /// </summary>
        private readonly PostedWork posted = new PostedWork();

        /// <summary>
        /// Runs what the document's background work posts back, on the test's thread.
        /// </summary>
        private class PostedWork : SynchronizationContext
        {
            /// <summary>
            /// Callbacks with their state, in posting order; the queue is concurrent so Post can
            /// run on another thread while the test thread dequeues.
            /// </summary>
            public readonly System.Collections.Concurrent.ConcurrentQueue<(SendOrPostCallback, object)> Queue = new System.Collections.Concurrent.ConcurrentQueue<(SendOrPostCallback, object)>();

            /// <summary>
            /// Only Post is queued; Send keeps the base behaviour of running the callback at once
            /// on the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => Queue.Enqueue((d, state));
        }

        /// <summary>
        /// Runs up to 1000 rounds of about 10 ms each until done holds. Every round runs all queued
        /// work, including work queued by that work, then pumps window messages. A timeout does not
        /// fail here; the assertions that follow do.
        /// </summary>
        private void WaitFor(Func<bool> done)
        {
            for (int i = 0; !done() && i < 1000; i++)
            {
                while (posted.Queue.TryDequeue(out var work))
                {
                    work.Item1(work.Item2);
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // One more pump, so messages raised by the last work run are handled before the caller
            // reads the controls.
            Application.DoEvents();
        }

        /// <summary>
        /// One string per row, Type and Name joined by a space, e.g. PACKAGE BODY PAY.
        /// </summary>
        private static string[] Rows(DataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Type"].Value + " " + r.Cells["Name"].Value).ToArray();

        /// <summary>
        /// Commands › FindInvalidObjects › Find Invalid Objects, on the default connection; the
        /// document's control once its grids (invalid, valid) are filled.
        /// </summary>
        private CompileManagerControl FindInvalidObjects(MainWindow window)
        {
            Connect();
            // Mono posts WinForms' continuations to the thread that first made a control; the work
            // posted here runs on this test's thread instead.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(posted);
            window.Show();
            var commands = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&Commands").DropDownItems;
            commands.OfType<ToolStripMenuItem>().Single(m => m.Text == "FindInvalidObjects").DropDownItems
                .OfType<ToolStripMenuItem>().Single(i => i.Text == "Find Invalid Objects").PerformClick();
            // The document opens in the selected tab; Single fails if the tab holds no
            // CompileManagerControl or more than one.
            var control = Descendants(window.Documents.SelectedTab).OfType<CompileManagerControl>().Single();
            // The list counts as filled once the last grid, the valid objects, has a row.
            WaitFor(() => Descendants(control).OfType<DataGridView>().Last().Rows.Count > 0);
            return control;
        }

        [Fact]
        public void FindInvalidObjectsListsTheSchemasObjects_CompileEndsInTheLicenceRefusal()
        {
            using (var window = new MainWindow())
            {
                var control = FindInvalidObjects(window);
                Assert.Equal("Invalid Objects (hr)", ServiceManager.Documents.ActiveDocument.Name);
                DataGridView[] grids = Descendants(control).OfType<DataGridView>().ToArray();

                // Only HR's objects appear, invalid ones in the first grid and valid ones in the
                // second, in this order; EMP and SCOTT's OLD_JOB are left out.
                Assert.Equal(new[] { "PACKAGE BODY PAY", "PROCEDURE ADD_JOB", "ARRAY TYPE PHONES" }, Rows(grids[0]));
                Assert.Equal(new[] { "FUNCTION GET_SAL", "PACKAGE PAY", "OBJECT TYPE ADDRESS" }, Rows(grids[1]));

                var error = new StringWriter();
                TextWriter previous = Console.Error;
                // The licence refusal is visible only as text on standard error, so it is captured
                // here and put back in finally even if a click or wait throws.
                Console.SetError(error);
                try
                {
                    // Ticks ADD_JOB, the second invalid row, as the one to compile.
                    grids[0].Rows[1].Cells["Checked"].Value = true;
                    Descendants(control).OfType<Button>().Single(b => b.Text == "Compile").PerformClick();
                    // Waits until the refusal mentions license; the row's Result must then still
                    // be Pending, since nothing was compiled.
                    WaitFor(() => error.ToString().Contains("license"));
                }
                finally
                {
                    Console.SetError(previous);
                }
                Assert.Contains("license", error.ToString());
                Assert.Equal(OperationStatus.Pending, (OperationStatus)grids[0].Rows[1].Cells["Result"].Value);
            }
        }

        [Fact]
        public void TheMenusRefreshReadsTheListAgain()
        {
            using (var window = new MainWindow())
            {
                DataGridView invalid = Descendants(FindInvalidObjects(window)).OfType<DataGridView>().First();
                // ADD_JOB is made valid in the dictionary after the list was read, so only a fresh
                // read can drop it.
                Query("UPDATE ALL_OBJECTS SET STATUS = 'VALID' WHERE OBJECT_NAME = 'ADD_JOB'");
                var commands = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&Commands");
                var group = commands.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == "FindInvalidObjects");
                // The menus are opened before Refresh's Enabled is read, and closed again before
                // the click.
                commands.ShowDropDown();
                group.ShowDropDown();
                ToolStripItem refresh = group.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Refresh");
                Assert.True(refresh.Enabled);
                commands.HideDropDown();
                refresh.PerformClick();
                // Done once the invalid grid shrinks from three rows to two.
                WaitFor(() => invalid.Rows.Count == 2);
                Assert.Equal(new[] { "PACKAGE BODY PAY", "ARRAY TYPE PHONES" }, Rows(invalid));
            }
        }

        [Fact]
        public void ARowsPopupFindsItsObjectInTheDatabaseExplorer()
        {
            using (var window = new MainWindow())
            {
                DataGridView invalid = Descendants(FindInvalidObjects(window)).OfType<DataGridView>().First();
                // The popup acts on the current row, here ADD_JOB.
                invalid.CurrentCell = invalid.Rows[1].Cells["Name"];
                invalid.ContextMenuStrip.Show(invalid, System.Drawing.Point.Empty);
                Assert.Equal(new[] { "Find in Database Explorer" }, invalid.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                invalid.ContextMenuStrip.Items[0].PerformClick();
                invalid.ContextMenuStrip.Close();

                // The explorer's single tree must now have ADD_JOB selected, under Procedures
                // under the HR schema.
                TreeNode selected = Descendants(window).OfType<DatabaseExplorer>().SelectMany(Descendants).OfType<TreeView>().Single().SelectedNode;
                Assert.Equal(new[] { "ADD_JOB", "Procedures", "HR" }, new[] { selected.Text, selected.Parent.Text, selected.Parent.Parent.Text });
            }
        }

        [Fact]
        public void AfterTheLicenceRefusesGenerateScript_TheButtonsAndTheTypeFilterWorkAgain()
        {
            using (var window = new MainWindow())
            {
                var control = FindInvalidObjects(window);
                var error = new StringWriter();
                TextWriter previous = Console.Error;
                Console.SetError(error);
                try
                {
                    // The licence refuses Generate Script just as it refuses Compile; afterwards
                    // the buttons must not stay disabled.
                    Descendants(control).OfType<Button>().Single(b => b.Text == "Generate Script").PerformClick();
                    // Each round raises Idle before checking that the refusal was written and that
                    // every button is enabled again.
                    WaitFor(() => { Application.RaiseIdle(EventArgs.Empty); return error.ToString().Contains("license") && Descendants(control).OfType<Button>().All(b => b.Enabled); });
                }
                finally
                {
                    Console.SetError(previous);
                }
                Assert.Contains("license", error.ToString());
                // The type filter must be enabled as well; when the check fails, each control's
                // text names it.
                Assert.All(Descendants(control).Where(c => c is Button || c is CompileObjectTypesEdit), c => Assert.True(c.Enabled, c.Text));
            }
        }

        /// <summary>
        /// The Database Explorer's menu offers Find Invalid Objects on a connection, a schema and the
        /// folders of the types it compiles; not on the other folders nor on an object.
        /// </summary>
        [Fact]
        public void FindInvalidObjectsIsOfferedOnTheNodesItTakes()
        {
            // Uses the connection the base class sets up, without a main window.
            Connect();
            using (var explorer = new DatabaseExplorer())
            {
                TreeView tree = explorer.Controls.OfType<TreeView>().Single();
                // The first root is the connection hr, and its first child is the schema HR; the
                // schema's Procedures folder is expanded to reach its first object.
                TreeNode hr = tree.Nodes[0];
                hr.Expand();
                hr.Nodes[0].Expand();
                TreeNode procedures = hr.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Procedures");
                procedures.Expand();
                // Candidates are the connection, the schema, one procedure and every folder of the
                // schema.
                var nodes = new[] { hr, hr.Nodes[0], procedures.Nodes[0] }.Concat(hr.Nodes[0].Nodes.Cast<TreeNode>());
                // Selects the node, opens and closes the tree's popup, then reads the items it was
                // built with.
                Func<TreeNode, bool> offered = node =>
                {
                    tree.SelectedNode = node;
                    tree.ContextMenuStrip.Show(tree, System.Drawing.Point.Empty);
                    tree.ContextMenuStrip.Close();
                    return tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Any(i => i.Text == "Find Invalid Objects");
                };
                // The command is offered on the connection, the schema and the folders of compiled
                // types; the procedure and the other folders drop out.
                Assert.Equal(new[] { "hr", "HR", "Procedures", "Functions", "Packages", "Triggers", "Types" }, nodes.Where(offered).Select(n => n.Text));
            }
        }

        /// <summary>
        /// Puts back automatic installation of the WinForms context and clears the test's context
        /// from the thread before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SynchronizationContext.SetSynchronizationContext(null);
            base.Dispose();
        }

        /// <summary>
        /// What Compile, Generate Script and Export run once the licence lets them.
        /// </summary>
        [Fact]
        public void BehindTheLicence_TheScriptCompilesEachObject_CompilingEndsInTheServersError_TheCsvListsThem()
        {
            // Uses the model alone, without the window, for HR's objects of the listed types;
            // GET_SAL, PAY's package spec and ADDRESS are not searched, so the valid list stays
            // empty.
            var model = new CompileManagerModel(new CompileManagerLink
            {
                DataConnection = Connect().ConnectionSupport,
                Owners = new List<string> { "HR" },
                Types = new List<string> { "PACKAGE BODY", "TYPE BODY", "PROCEDURE", "ARRAY TYPE" }
            });
            var states = new List<string>();
            // States reach the handler as the object's name and its status.
            model.SetStateHandler(new StateHandler(states));
            model.SetDocument(new CompileManagerDocument("Invalid Objects", new Devart.Shell.Common.Document.DocumentData()));
            model.Search(CancellationToken.None);
            IList<CompileObject> invalid = model.GetResults().InvalidObjects;
            Assert.Equal(new[] { "PAY", "ADD_JOB", "PHONES" }, invalid.Select(o => o.Name));
            Assert.Empty(model.GetResults().ValidObjects);

            string script = model.GenerateScript(invalid, CancellationToken.None);
            // Each kind gets its own statement: a package body compiles with COMPILE BODY, a
            // procedure with COMPILE and an array type with COMPILE SPECIFICATION; the expected
            // CRLFs become the platform's newline.
            Assert.EndsWith("ALTER PACKAGE HR.PAY COMPILE BODY;\r\nALTER PROCEDURE HR.ADD_JOB COMPILE;\r\nALTER TYPE HR.PHONES COMPILE SPECIFICATION;\r\n".Replace("\r\n", Environment.NewLine), script);

            // Compiling PAY alone reports Started, then Failed, the server's error ending the
            // compile.
            model.Compile(invalid.Take(1).ToList(), CancellationToken.None);
            Assert.Equal(new[] { "PAY Started", "PAY Failed" }, states);

            string csv = Path.Combine(Dir, "compile.csv");
            model.Export(csv, CancellationToken.None);
            // The export writes a header and one row per listed object, with every status still
            // INVALID.
            Assert.Equal(new[] { "Owner,Name,Type,Status", "HR,PAY,PACKAGE BODY,INVALID", "HR,ADD_JOB,PROCEDURE,INVALID", "HR,PHONES,ARRAY TYPE,INVALID" }, System.IO.File.ReadAllLines(csv));
        }

        private class StateHandler : ICompileManagerStateHandler
        {
            private readonly List<string> states;

            public StateHandler(List<string> states) => this.states = states;

            /// <summary>
            /// Records each state as the object's name and status, e.g. PAY Started.
            /// </summary>
            public void HandleState(CompileManagerState state) => states.Add(state.CompileObject.Name + " " + state.Status);
        }
    }
}

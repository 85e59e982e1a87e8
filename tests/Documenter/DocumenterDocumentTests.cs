/*
 * Drives the documenter document end to end on the HR and SCOTT schemas loaded from
 * StandInSchemas.sql. The first test clicks through the main window to generate HTML, saves and
 * reopens the project, then replays the generated command line through ConsoleHost. The second
 * test builds the view model directly and writes descriptions back as catalog comments. Each test
 * calls Pump before any control exists, so the document's awaits resume on PumpContext, and Wait
 * drains that queue alongside Application.DoEvents. Descendants and Nodes flatten the control and
 * tree hierarchies so that the tests can find UI parts by type and text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.CommandLineSettingsEditor;
using Devart.SytaTor.Documenter.ViewModel;
using Devart.SytaTor.UI.CommandLineSettingsEditor;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.Documenter
{
    /// <summary>
    /// The Documenter document on the stand-in's schemas HR and SCOTT (StandInSchemas.sql).
    /// </summary>
    public class DocumenterDocumentTests : StandInDatabase
    {
        public DocumenterDocumentTests()
        {
            // The script runs again for every test instance. Its path is built from the base
            // directory, so StandInSchemas.sql must sit in a Documenter folder next to the test
            // binaries.
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documenter", "StandInSchemas.sql")));
        }

        [Fact]
        public void NewDocumentationGeneratesTheSchemasChecked_ItsProjectOpensEqual_ItsCommandLineRunsDocument()
        {
            // Pump comes before Connect and the window, so the controls created afterwards find
            // PumpContext in place instead of installing their own context.
            Pump();
            Connect();
            using (var window = new MainWindow())
            {
                window.Show();
                ToolStripMenuItem file = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&File");
                file.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "New Documentation").PerformClick();
                var document = (DocumenterDocument)ServiceManager.Documents.ActiveDocument;
                // The tree inside a SplitterPanel sorts first. As used below, trees[0] holds the
                // Schemas branch, and trees[1] is filled with the objects of the node selected in
                // it.
                TreeView[] trees = Descendants(document.Control).OfType<TreeView>().OrderBy(t => t.Parent is SplitterPanel ? 0 : 1).ToArray();
                // Wait polls up to 3000 rounds of about 10 ms each, roughly 30 seconds, and then
                // fails the test.
                Wait(() => trees[0].Nodes.Count > 0);
                // The Parent test is evaluated only after the text matches, and it picks the HR
                // under Schemas rather than any other node named HR.
                TreeNode hr = Nodes(trees[0].Nodes).Single(n => n.Text == "HR" && n.Parent.Text == "Schemas");
                hr.Checked = true;
                // Checking HR includes it, and selecting it is what fills trees[1], which the next
                // Wait relies on.
                trees[0].SelectedNode = hr;
                Wait(() => trees[1].Nodes.Count > 0);
                // Unchecking the sequence excludes it from generation; the missing
                // Sequence_HR_EMPLOYEES_SEQ.html checked below shows this.
                Nodes(trees[1].Nodes).Single(n => n.Text == "EMPLOYEES_SEQ").Checked = false;
                var options = Descendants(document.Control).OfType<TableLayoutPanel>().Single();
                // The options are reached by position in the TableLayoutPanel. The reopened
                // project's Path, Output and AppendTimestamp show that 17, 19 and 21 are those
                // three fields, so reordering the layout breaks this test.
                options.Controls[17].Text = Dir;
                options.Controls[19].Text = "gui";
                ((CheckBox)options.Controls[21]).Checked = false;
                // StatusStrip derives from ToolStrip, so it has to be excluded for Single to find
                // the document's own toolbar.
                Descendants(document.Control).OfType<ToolStrip>().Single(t => !(t is StatusStrip)).Items.Cast<ToolStripItem>().Single(i => i.Text == "Generate").PerformClick();
                // Generation runs asynchronously, and the status bar's first item text is the only
                // completion signal used here.
                Wait(() => Descendants(document.Control).OfType<StatusStrip>().Single().Items[0].Text == "The document is generated");
                Assert.True(System.IO.File.Exists(Path.Combine(Dir, "gui", "Table_HR_EMPLOYEES.html")));
                Assert.False(System.IO.File.Exists(Path.Combine(Dir, "gui", "Sequence_HR_EMPLOYEES_SEQ.html")));
                // SCOTT was never checked, so none of its objects may be generated.
                Assert.False(System.IO.File.Exists(Path.Combine(Dir, "gui", "Table_SCOTT_BONUS.html")));

                // The project is saved and then deleted, so the File menu's Save has to write it
                // again to the same path; this shows the document keeps the path it was saved to.
                string project = Path.Combine(Dir, "hr.ddoc");
                document.Save(project);
                System.IO.File.Delete(project);
                // The File menu is opened before Save's Enabled state is read, as it would be on
                // screen.
                file.ShowDropDown();
                ToolStripMenuItem save = file.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Save");
                Assert.True(save.Enabled);
                save.PerformClick();
                file.HideDropDown();
                Assert.True(System.IO.File.Exists(project));
                // The factory is looked up from the saved file itself and opens a second document
                // on it.
                var reopened = (DocumenterDocument)DocumentFactories.FindByFile(project).CreateDocument(project);
                // Loading is asynchronous, and a non-null DocumentTree marks it as finished.
                Wait(() => reopened.ViewModel.DocumentTree != null);
                Assert.Equal(new[] { "HR" }, reopened.ViewModel.Databases.Select(d => d.Name));
                // The four values are compared as one array, so a failure shows all of them at
                // once. The last value is the connection name.
                Assert.Equal(new object[] { Dir, "gui", false, "hr" }, new object[] { reopened.ViewModel.Options.Path, reopened.ViewModel.Options.Output,
                    reopened.ViewModel.Options.AppendTimestamp, reopened.ViewModel.Connections.Single().Name });
                // Both strategies are ordered by key, so the comparison does not depend on
                // enumeration order.
                Assert.Equal(document.ViewModel.Strategy.OrderBy(e => e.Key), reopened.ViewModel.Strategy.OrderBy(e => e.Key));

                var editor = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<DocumenterCmdEditorBuilder>(reopened.ViewModel.GetCommandLineParameters());
                // BuildAttributesModel is non-public on CmdEditorBuilder, so reflection fetches
                // the attribute models that GetCommandLine needs.
                var attributes = typeof(CmdEditorBuilder).GetMethod("BuildAttributesModel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, null);
                string line = editor.GetCommandLine((IEnumerable<Devart.SytaTor.UI.CommandLineSettingsEditor.Models.CmdAttributeModel>)attributes);
                Assert.StartsWith("mono \"", line);
                // The earlier output is removed, so the files checked next can only come from the
                // console run.
                Directory.Delete(Path.Combine(Dir, "gui"), true);
                // Each match is a run of quoted segments or of characters that are neither space
                // nor quote, so an argument such as /path:"a b" stays whole. Skip(2) drops mono
                // and the quoted executable. The replace strips the quotes around an option's
                // value, turning /path:"x y" into /path:x y, as a shell would.
                string[] args = Regex.Matches(line, @"(?:""[^""]*""|[^\s""])+").Cast<Match>().Skip(2).Select(m => Regex.Replace(m.Value, @"^(/\w+:)""(.*)""$", "$1$2")).ToArray();
                var output = new StringWriter();
                // The console output becomes the failure message if the run does not succeed.
                Assert.True(ConsoleHost.Run(args, output) == ErrorCodes.Success, output.ToString());
                Assert.True(System.IO.File.Exists(Path.Combine(Dir, "gui", "Table_HR_EMPLOYEES.html")));
                Assert.False(System.IO.File.Exists(Path.Combine(Dir, "gui", "Sequence_HR_EMPLOYEES_SEQ.html")));
            }
        }

        [Fact]
        public void ADescriptionSavedBackIsTheObjectsComment()
        {
            Pump();
            // The document is created without the window, and its view model is driven directly.
            var document = new DocumenterDocument(Constants.OracleProviderId, null, null);
            document.ViewModel.SetConnections(new[] { Connect() });
            // Run pumps until the task completes and then rethrows any failure it had.
            Run(document.ViewModel.BuildAsync(new NoProgress(), null));
            // The model tree runs from Root through a single server to its databases, and the test
            // takes HR by name.
            IDocModel hr = document.ViewModel.Root.GetMemberValue<IEnumerable<IDocModel>>("Servers").Single()
                .GetMemberValue<IEnumerable<IDocModel>>("Databases").Single(d => d.Name == "HR");
            // HR must be included before DescribeAsync, which then reads HR's tables and columns.
            hr.Included = true;
            Run(document.ViewModel.DescribeAsync(new NoProgress(), null));
            IDocModel departments = hr.GetMemberValue<IEnumerable<IDocModel>>("Tables").Single(t => t.Name == "DEPARTMENTS");
            IDocModel name = departments.GetMemberValue<IEnumerable<IDocModel>>("Columns").Single(c => c.Name == "DEPARTMENT_NAME");

            // Apostrophes in the description check that the value reaches the database quoted
            // correctly.
            document.ViewModel.SaveDescription(departments, "O'Brien's departments");
            document.ViewModel.SaveDescription(name, "The name");

            Assert.Equal(new[] { "O'Brien's departments" }, Query("SELECT COMMENTS FROM ALL_TAB_COMMENTS WHERE OWNER = 'HR' AND TABLE_NAME = 'DEPARTMENTS'"));
            Assert.Equal(new[] { "The name" }, Query("SELECT COMMENTS FROM ALL_COL_COMMENTS WHERE OWNER = 'HR' AND TABLE_NAME = 'DEPARTMENTS' AND COLUMN_NAME = 'DEPARTMENT_NAME'"));
            // Apart from the catalog comment, the in-memory model's Description is updated too.
            Assert.Equal("O'Brien's departments", departments.GetMemberValue<string>("Description"));
        }

        /// <summary>
        /// The document's awaits come back to the test's thread, which Wait runs after the messages
        /// posted before them (Mono's WinForms context, which controls put in place, posts to the
        /// thread that first made one).
        /// </summary>
        private readonly PumpContext pump = new PumpContext();

        /// <summary>
        /// AutoInstall is static, and turning it off stops later controls from replacing
        /// PumpContext on this thread.
        /// </summary>
        private void Pump()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(pump);
        }

        public override void Dispose()
        {
            // Restoring AutoInstall keeps the static switch from leaking into other tests.
            WindowsFormsSynchronizationContext.AutoInstall = true;
            base.Dispose();
        }

        private void Wait(Func<bool> done)
        {
            // Each round pumps WinForms messages first and then the continuations queued on
            // PumpContext. The loop ends as soon as done returns true, and the assert after it
            // fails the test after 3000 rounds.
            for (int i = 0; !done() && i < 3000; i++)
            {
                Application.DoEvents();
                pump.Run();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private void Run(System.Threading.Tasks.Task task)
        {
            Wait(() => task.IsCompleted);
            // GetResult rethrows the task's own exception rather than an AggregateException, so a
            // failure reads clearly.
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Visits nodes depth-first in pre-order, each parent before its children.
        /// </summary>
        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

        /// <summary>
        /// Lists every nested control in pre-order, but not the control passed in.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>
        /// Only Post is overridden, so continuations wait in the queue until Run is called from the
        /// test's thread.
        /// </summary>
        private class PumpContext : SynchronizationContext
        {
            private readonly System.Collections.Concurrent.ConcurrentQueue<Action> queue = new System.Collections.Concurrent.ConcurrentQueue<Action>();

            /// <summary>
            /// The queue is concurrent because Post may be called from pool threads while Run
            /// drains it.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue(() => d(state));

            /// <summary>
            /// Dequeues until the queue is empty, including actions posted by the actions that run
            /// here.
            /// </summary>
            public void Run()
            {
                while (queue.TryDequeue(out Action action))
                {
                    action();
                }
            }
        }

        /// <summary>
        /// Every member is a no-op, and the default CancellationToken never signals cancellation.
        /// </summary>
        private class NoProgress : Devart.SytaTor.Repository.IProgress
        {
            public CancellationToken CancellationToken { get; set; }

            public int CurrentValue { get; set; }

            public int MaxValue { get; set; }

            public int StartValue { get; set; }

            public void StartProgress(string message)
            {
            }

            public void SetMessage(string message)
            {
            }

            public void SetMessage(Exception e)
            {
            }

            public void FinishProgress()
            {
            }
        }
    }
}

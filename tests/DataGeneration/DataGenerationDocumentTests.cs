using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.DataGeneration;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.DataGeneration
{
    /// <summary>
    /// From the program's start: File › New Data Generation on the stand-in's HR (its connection and
    /// schema chosen in the properties wizard), two tables filled with the rows asked for (numbers,
    /// strings, dates, an EAN-13 code), and the same rows written as a script.
    /// </summary>
    public class DataGenerationDocumentTests : StandInDatabase
    {
        /// <summary>
        /// Used twice: for the test's own database here and for the empty database the script is
        /// run into, so both have the same columns.
        /// </summary>
        private const string Tables = @"
            CREATE TABLE PRODUCTS (PRODUCT_ID NUMBER(6) NOT NULL, NAME VARCHAR2(30) NOT NULL, CODE VARCHAR2(13), ADDED DATE);
            CREATE TABLE ORDERS (ORDER_ID NUMBER(8) NOT NULL, AMOUNT NUMBER(8,2), NOTE VARCHAR2(20), ORDERED DATE NOT NULL);";

        private readonly PumpContext pump = new PumpContext();
        private readonly IMessageService messages = ServiceManager.Messages;
        private readonly Messages shown = new Messages();

        public DataGenerationDocumentTests()
        {
            // The dictionary rows repeat each column's type, length, precision, scale and
            // nullability from Tables; the later checks (PRODUCT_ID within 999999 for NUMBER(6),
            // NOTE at most 20 long, ORDERED never empty) rest on the same figures.
            Query(Tables + @"
                INSERT INTO ALL_OBJECTS (OWNER, OBJECT_NAME, OBJECT_TYPE, STATUS) VALUES ('HR', 'PRODUCTS', 'TABLE', 'VALID'), ('HR', 'ORDERS', 'TABLE', 'VALID');
                INSERT INTO ALL_TABLES (OWNER, TABLE_NAME, TABLESPACE_NAME, STATUS, TEMPORARY, SECONDARY, NESTED, DROPPED)
                VALUES ('HR', 'PRODUCTS', 'USERS', 'VALID', 'N', 'N', 'NO', 'NO'), ('HR', 'ORDERS', 'USERS', 'VALID', 'N', 'N', 'NO', 'NO');
                INSERT INTO ALL_TAB_COLS (OWNER, TABLE_NAME, COLUMN_NAME, DATA_TYPE, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, NULLABLE, COLUMN_ID,
                  CHAR_LENGTH, CHAR_USED, HIDDEN_COLUMN, VIRTUAL_COLUMN, SEGMENT_COLUMN_ID, INTERNAL_COLUMN_ID, USER_GENERATED, IDENTITY_COLUMN)
                VALUES ('HR', 'PRODUCTS', 'PRODUCT_ID', 'NUMBER', 22, 6, 0, 'N', 1, 0, NULL, 'NO', 'NO', 1, 1, 'YES', 'NO'),
                  ('HR', 'PRODUCTS', 'NAME', 'VARCHAR2', 30, NULL, NULL, 'N', 2, 30, 'B', 'NO', 'NO', 2, 2, 'YES', 'NO'),
                  ('HR', 'PRODUCTS', 'CODE', 'VARCHAR2', 13, NULL, NULL, 'Y', 3, 13, 'B', 'NO', 'NO', 3, 3, 'YES', 'NO'),
                  ('HR', 'PRODUCTS', 'ADDED', 'DATE', 7, NULL, NULL, 'Y', 4, 0, NULL, 'NO', 'NO', 4, 4, 'YES', 'NO'),
                  ('HR', 'ORDERS', 'ORDER_ID', 'NUMBER', 22, 8, 0, 'N', 1, 0, NULL, 'NO', 'NO', 1, 1, 'YES', 'NO'),
                  ('HR', 'ORDERS', 'AMOUNT', 'NUMBER', 22, 8, 2, 'Y', 2, 0, NULL, 'NO', 'NO', 2, 2, 'YES', 'NO'),
                  ('HR', 'ORDERS', 'NOTE', 'VARCHAR2', 20, NULL, NULL, 'Y', 3, 20, 'B', 'NO', 'NO', 3, 3, 'YES', 'NO'),
                  ('HR', 'ORDERS', 'ORDERED', 'DATE', 7, NULL, NULL, 'N', 4, 0, NULL, 'NO', 'NO', 4, 4, 'YES', 'NO');");
        }

        [Fact]
        public void NewDataGenerationFillsTwoTablesWithTheRowsAsked_AndWritesTheSameRowsAsAScript()
        {
            // With AutoInstall off, creating the first control does not install a
            // WindowsFormsSynchronizationContext over the pump set on the next line.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // Posts from the program then wait in the pump's queue and run only when the timer's
            // tick calls Run.
            SynchronizationContext.SetSynchronizationContext(pump);
            // Any question, message or error the program would show goes into shown.Texts instead
            // of a modal box; each step asserts the list is empty and prints it when not.
            ServiceManager.Messages = shown;
            Connect();
            // A connection whose own schema is a system one, which the wizard does not tick.
            Query("INSERT INTO ALL_USERS (USERNAME) VALUES ('SYSTEM')");
            // A second connection, named "system", beside the one Connect makes, so the properties
            // wizard has two to choose between.
            ServiceManager.GetService<IDataConnectionService>().CreateConnection(
                new DataConnectionModel { Name = "system", Provider = Constants.OracleProviderId, ConnectionString = $"Server={File};User Id=system" }, false);
            using (var window = new MainWindow())
            using (var dialogs = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // The window is shown before its menu is clicked, so the wizards have an owner on
                // screen.
                window.Show();
                // The wizards are modal: their pages are driven from a timer, which their loop runs.
                var log = new List<string>();
                // Null during the first Populate, so the Output page is left alone; set to a path
                // before the second one.
                string toFile = null;
                // Clicking Next can open or run a modal loop that keeps ticking this timer; a tick
                // that arrives while one is being handled returns at once instead of driving the
                // wizard twice.
                bool driving = false;
                // switched is 0 before the system connection is chosen, 1 while waiting on it and
                // 2 once back on hr; waited counts the ticks spent at 1, at most 40, about 2
                // seconds at 50 ms.
                int switched = 0, waited = 0;
                dialogs.Tick += (sender, e) =>
                {
                    if (driving)
                    {
                        return;
                    }
                    driving = true;
                    try
                    {
                        // Queued posts run first, so the wizard's state reflects work already
                        // finished before Next is read.
                        pump.Run();
                        // When no wizard is open, wizard and next are null, and every branch's
                        // type test fails before next is touched.
                        Form wizard = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is PropertiesWizard || f is DataPopulationWizard);
                        var next = (Button)wizard?.Controls.Find("btNext", true).Single();
                        if (wizard is PropertiesWizard && switched < 2)
                        {
                            // Going to the system connection and back: with nothing ticked, Next is off.
                            var connections = Descendant<ComboBox>(wizard, "cbConnection");
                            // Waits until Next is on for the first connection, which shows the
                            // page has loaded, before switching to system.
                            if (switched == 0 && next.Enabled)
                            {
                                connections.SelectedIndex = connections.FindStringExact("system");
                                switched = 1;
                            }
                            else if (switched == 1 && (!next.Enabled || ++waited == 40))
                            {
                                log.Add("properties Next " + (next.Enabled ? "on" : "off"));
                                // Back to the hr connection, whose schema the wizard ticks, so
                                // Next comes on and the next branch clicks it.
                                connections.SelectedIndex = connections.FindStringExact("hr");
                                switched = 2;
                            }
                        }
                        else if (wizard is PropertiesWizard && next.Enabled)
                        {
                            // The caption is logged before the click, so the log names each page
                            // that was left by Next.
                            log.Add("properties " + Caption(wizard));
                            next.PerformClick();
                        }
                        else if (wizard is DataPopulationWizard && next.Enabled)
                        {
                            // Only on the run with a file name set, and only on the Output page,
                            // is saving to a file chosen and the path entered.
                            if (toFile != null && Caption(wizard) == "Output")
                            {
                                ((RadioButton)wizard.Controls.Find("rbSaveToFile", true).Single()).Checked = true;
                                wizard.Controls.Find("edFileName", true).Single().Text = toFile;
                            }
                            // On the first run this logs "population Output" and then "population
                            // Options".
                            log.Add("population " + Caption(wizard));
                            next.PerformClick();
                        }
                    }
                    finally
                    {
                        // Reset in finally, so an exception in one tick does not stop every later
                        // tick from driving.
                        driving = false;
                    }
                };
                dialogs.Start();

                // The click returns only after the modal properties wizard closes, so the document
                // is active when the next lines read it.
                window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&File").DropDownItems
                    .OfType<ToolStripMenuItem>().Single(i => i.Text == "New Data Generation").PerformClick();
                Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
                var document = (DataGenerationDocument)ServiceManager.Documents.ActiveDocument;
                // Shows that Next went off on the system connection and that only the Connection
                // page was clicked.
                Assert.Equal(new[] { "properties Next off", "properties Connection" }, log);
                Assert.Equal(new[] { "HR" }, document.Schemas);
                // Sorted, so the check does not depend on the order the document lists its tables
                // in.
                Assert.Equal(new[] { "HR.ORDERS", "HR.PRODUCTS" }, document.Tables.Select(t => t.Schema + "." + t.Name).OrderBy(n => n));

                // The row count box applies to the table selected in the tree, so each table is
                // selected before its count is set.
                var tree = Descendant<TreeView>(document.Control, "tvTables");
                var rows = Descendant<NumericUpDown>(document.Control, "edRowsToGenerate");
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "HR.PRODUCTS");
                rows.Value = 25;
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "HR.ORDERS");
                rows.Value = 40;
                // A column's node sits under its table's node, with text of the form "NAME
                // (TYPE)".
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "HR.PRODUCTS").Nodes.Cast<TreeNode>().Single(n => n.Text == "CODE (VARCHAR2)");
                var generators = Descendant<ComboBox>(document.Control, "cbGenerator");
                // The EAN-13 generator is found by its type and then chosen in the combo box by
                // its display name.
                string ean13 = document.Registrator.Generators.Single(g => g.Type == typeof(Devart.SytaTor.DataGeneration.Oracle.Generators.OracleEAN13Generator)).Name;
                generators.SelectedItem = generators.Items.Cast<object>().Single(i => i.ToString() == ean13);
                // The preview must be refilled for the new generator; each value shown must pass
                // IsEan13.
                Assert.True(Descendant<ListBox>(document.Control, "lbPreview").Items.Cast<string>().All(IsEan13));

                Tool(document, "Populate...").PerformClick();
                Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
                Assert.Equal(new[] { "properties Next off", "properties Connection", "population Output", "population Options" }, log);
                // Rows come back as strings with '|' between columns, as the Split calls below
                // read them.
                Assert.Equal(new[] { "25" }, Query("SELECT COUNT(*) FROM PRODUCTS"));
                Assert.Equal(new[] { "40" }, Query("SELECT COUNT(*) FROM ORDERS"));
                List<string[]> products = Query("SELECT PRODUCT_ID, NAME, CODE, ADDED FROM PRODUCTS").Select(r => r.Split('|')).ToList();
                // NUMBER(6) with scale 0: magnitude at most 999999 and no decimal point.
                Assert.All(products, p => Assert.True(Math.Abs(decimal.Parse(p[0], CultureInfo.InvariantCulture)) <= 999999m && !p[0].Contains(".")));
                Assert.All(products, p => Assert.InRange(p[1].Length, 1, 30));
                // An empty field is accepted for the nullable columns; any other CODE must be a
                // valid EAN-13.
                Assert.All(products, p => Assert.True(p[2].Length == 0 || IsEan13(p[2]), p[2]));
                Assert.All(products, p => Assert.True(p[3].Length == 0 || DateTime.TryParse(p[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out _), p[3]));
                List<string[]> orders = Query("SELECT ORDER_ID, AMOUNT, NOTE, ORDERED FROM ORDERS").Select(r => r.Split('|')).ToList();
                // NUMBER(8,2) leaves six integer digits, so the magnitude stays below 1000000
                // (999999.99 at most), and rounding to two places must not change the value;
                // NumberStyles.Float also accepts an exponent form.
                Assert.All(orders, o => Assert.True(o[1].Length == 0 || Math.Abs(decimal.Parse(o[1], NumberStyles.Float, CultureInfo.InvariantCulture)) < 1000000m, o[1]));
                Assert.All(orders, o => Assert.True(o[1].Length == 0 || Math.Round(decimal.Parse(o[1], NumberStyles.Float, CultureInfo.InvariantCulture), 2) == decimal.Parse(o[1], NumberStyles.Float, CultureInfo.InvariantCulture), o[1]));
                Assert.All(orders, o => Assert.True(o[2].Length <= 20, o[2]));
                // ORDERED is NOT NULL, so here an empty field is not allowed and every value must
                // parse as a date.
                Assert.All(orders, o => Assert.True(DateTime.TryParse(o[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out _), o[3]));

                Tool(document, "Generate Script").PerformClick();
                Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
                // Generate Script leaves a SQL document as the active one.
                string script = ((SqlDocument)ServiceManager.Documents.ActiveDocument).Script;
                // One INSERT per generated row: 25 for PRODUCTS and 40 for ORDERS.
                Assert.Equal(25, Count(script, "INSERT INTO \"HR\".\"PRODUCTS\""));
                Assert.Equal(40, Count(script, "INSERT INTO \"HR\".\"ORDERS\""));

                // Populate... into a script file reports the script written, and inserts nothing.
                toFile = Path.Combine(Dir, "population.sql");
                // This run goes through the Output page with rbSaveToFile checked and the file
                // name entered.
                Tool(document, "Populate...").PerformClick();
                Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
                // 65 is 25 plus 40, the rows of both tables.
                Assert.Equal(65, Count(System.IO.File.ReadAllText(toFile), "INSERT INTO"));
                Assert.Equal("Rows scripted: 65 (file: " + toFile + ")", Descendant<StatusStrip>(document.Control, "statusStrip").Items["status"].Text);
                // Still 25, so writing the script to a file added no rows.
                Assert.Equal(new[] { "25" }, Query("SELECT COUNT(*) FROM PRODUCTS"));

                // The project keeps the rows asked and the generators chosen.
                string project = Path.Combine(Dir, "hr.dgen");
                // Each table's name, row count and per-column generator GUIDs must read back the
                // same from the saved file.
                document.Save(project);
                var reopened = (DataGenerationDocument)DocumentFactories.FindByFile(project).CreateDocument(project);
                Assert.Equal(document.Tables.Select(t => t.Name + " " + t.RowsToGenerate + " " + string.Join(",", t.Columns.Select(c => c.GeneratorGuid))),
                    reopened.Tables.Select(t => t.Name + " " + t.RowsToGenerate + " " + string.Join(",", t.Columns.Select(c => c.GeneratorGuid))));

                // The script, run into an empty database, inserts the same rows.
                string empty = Path.Combine(Dir, "empty.db");
                // The empty database gets the dictionary script from the output folder, a version
                // row, the HR user and the same Tables, but no rows; the second argument names its
                // file.
                Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OracleDictionary.sql")) + @"
                    INSERT INTO V$VERSION VALUES ('Oracle Database 19c Enterprise Edition Release 19.0.0.0.0 - Production');
                    INSERT INTO ALL_USERS VALUES ('HR');" + Tables, empty);
                // The program's own /execute runs the generated script against the new database
                // and must exit with Success.
                Assert.Equal(ErrorCodes.Success, Program.Main(new[] { "/execute", $"/connection:Server={empty};User Id=hr", "/inputfile:" + WriteScript(script) }));
                // Ordered by rowid, so both the values and the order of insertion must match
                // between the two databases.
                Assert.Equal(Query("SELECT * FROM PRODUCTS ORDER BY rowid"), Query("SELECT * FROM PRODUCTS ORDER BY rowid", empty));
                Assert.Equal(Query("SELECT * FROM ORDERS ORDER BY rowid"), Query("SELECT * FROM ORDERS ORDER BY rowid", empty));
            }
        }

        /// <summary>
        /// AutoInstall and the message service are static, so they are put back for other tests.
        /// </summary>
        public override void Dispose()
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
            ServiceManager.Messages = messages;
            base.Dispose();
        }

        /// <summary>
        /// Takes the first control named lbCaption; its text is the page's title.
        /// </summary>
        private static string Caption(Form wizard) => wizard.Controls.Find("lbCaption", true)[0].Text;

        private static ToolStripItem Tool(DataGenerationDocument document, string text) =>
            Descendant<ToolStrip>(document.Control, "tools").Items.Cast<ToolStripItem>().Single(i => i.Text == text);

        /// <summary>
        /// Counts non-overlapping occurrences: removing them all shortens the text by one part
        /// length each, e.g. "abab" with "ab" gives (4 - 0) / 2 = 2.
        /// </summary>
        private static int Count(string text, string part) => (text.Length - text.Replace(part, string.Empty).Length) / part.Length;

        /// <summary>
        /// 13 digits whose last is the EAN-13 check digit of the others (weights 1 and 3).
        /// </summary>
        private static bool IsEan13(string code)
        {
            // Anything but exactly 13 digits fails before the check digit is worked out.
            if (code.Length != 13 || !code.All(char.IsDigit))
            {
                return false;
            }
            // The first 12 digits are weighted 1, 3, 1, 3 and so on; the outer % 10 turns a sum
            // ending in 0 into check digit 0, e.g. a sum of 89 gives 1 and 90 gives 0.
            int sum = code.Take(12).Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum();
            return (10 - sum % 10) % 10 == code[12] - '0';
        }

        /// <summary>
        /// Single: exactly one control of the type with that name must exist under the control.
        /// </summary>
        private static T Descendant<T>(Control control, string name) where T : Control =>
            Descendants(control).OfType<T>().Single(c => c.Name == name);

        /// <summary>
        /// Depth-first, each control before its children; also used from other classes of the
        /// assembly.
        /// </summary>
        internal static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>
        /// Keeps the messages the program would show (the errors with their stack), answering none.
        /// </summary>
        internal class Messages : IMessageService
        {
            /// <summary>
            /// Every text the program tried to show, in order; tests assert it stays empty.
            /// </summary>
            public readonly List<string> Texts = new List<string>();

            public string DefaultCaption => "SytaTor";

            /// <summary>
            /// Answers each question with false, as if the user said no.
            /// </summary>
            public bool AskQuestion(IWin32Window owner, string message, string caption)
            {
                Texts.Add(message);
                return false;
            }

            public void ShowError(IWin32Window owner, Exception exception)
            {
                Texts.Add(exception.ToString());
            }

            /// <summary>
            /// Returns the cancel button's index, as if the box were dismissed.
            /// </summary>
            public int ShowMessage(IWin32Window owner, string message, string caption, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon)
            {
                Texts.Add(message);
                return cancelButton;
            }
        }

        /// <summary>
        /// Runs posted work only when Run is called; Send is not overridden, so it runs the
        /// callback at once as the base class does.
        /// </summary>
        private class PumpContext : SynchronizationContext
        {
            /// <summary>
            /// Posts may come from pool threads while the timer's tick drains the queue on the UI
            /// thread.
            /// </summary>
            private readonly System.Collections.Concurrent.ConcurrentQueue<Action> queue = new System.Collections.Concurrent.ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue(() => d(state));

            public void Run()
            {
                // Keeps dequeuing until the queue is empty, so work posted by an action that is
                // running now also runs in this call.
                while (queue.TryDequeue(out Action action))
                {
                    action();
                }
            }
        }
    }
}

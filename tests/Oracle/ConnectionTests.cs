/*
 * Tests the Oracle connection layer against a SQLite database filled from OracleDictionary.sql. It
 * covers QueryHelper with bound parameters and a nested query, the server information taken from
 * the dictionary rows, the database explorer tree, and context-menu commands that a module
 * contributes. It also checks that connections are kept across reinitialization.
 * NodeCommandExports brings NodeCommandModule in through the test assembly passed to Initialize,
 * and the module's static Received carries the node a command ran on back to the explorer test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor;
using Devart.SytaTor.Utils;
using Mono.Data.Sqlite;
using Xunit;

namespace SytaTor.Tests.Oracle
{
    public class NodeCommandExports : IExportModule
    {
        /// <summary>
        /// The module becomes visible because the constructor passes this test assembly to
        /// ServiceManager.Initialize.
        /// </summary>
        public IEnumerable<Type> GetExports() => new[] { typeof(NodeCommandModule) };
    }

    /// <summary>
    /// A part's command for explorer nodes: shown for schema objects, it keeps the node it gets.
    /// </summary>
    [Module("2E7B9A44-8C1D-4F63-A0B5-7D3E6C1F9A28", false)]
    internal class NodeCommandModule : ModuleBase
    {
        /// <summary>
        /// Static, so it holds the instance of the last Describe run in any test.
        /// </summary>
        public static object Received;

        public override void RegisterCommands(ICommandsIntegration commands)
        {
            commands.AddGroup("NodeTest");
            // The explorer test finds this command in the context menu by its text, Describe.
            commands.Add("Describe", "NodeTest", "Test", "Describe", "", -1);
        }

        protected override void RegisterCommandHandlers()
        {
            // The first handler records the instance the command ran on. The second shows the
            // command only for an ExplorerItem.
            CommandTarget.RegisterCommandHandlers("Describe", "NodeTest",
                (ICommand command, ref CommandStatus status, object instance) => Received = instance,
                (ICommand command, ref CommandStatus status, object instance) => command.Visible = instance is ExplorerItem);
        }
    }

    public class ConnectionTests : IsolatedSettings
    {
        /// <summary>
        /// Each test instance gets its own temporary folder, which Dispose deletes after the base
        /// cleanup.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sytator-" + Guid.NewGuid().ToString("N"));

        public ConnectionTests()
        {
            Directory.CreateDirectory(_dir);
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly, typeof(ConnectionTests).Assembly);
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// A connection of the user's to a stand-in database made by the stubs' script, with rows.
        /// </summary>
        private IDataConnection Connect(string user)
        {
            // The database file is created only on the first call in a test. Later calls reuse it
            // together with the rows already inserted.
            string file = Path.Combine(_dir, "server.db");
            if (!File.Exists(file))
                using (var connection = new SqliteConnection("Data Source=" + file))
                using (SqliteCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    // Appends a version row, the CONNECT and DBA roles, the users HR and SCOTT,
                    // and four objects, three of them SCOTT's and one a view, to the dictionary
                    // script.
                    command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OracleDictionary.sql")) + @"
                        INSERT INTO V$VERSION VALUES ('Oracle Database 11g Enterprise Edition Release 11.2.0.1.0 - 64bit Production');
                        INSERT INTO SESSION_ROLES VALUES ('CONNECT'), ('DBA');
                        INSERT INTO ALL_USERS VALUES ('HR'), ('SCOTT');
                        INSERT INTO ALL_OBJECTS VALUES ('SCOTT', 'EMP', 'TABLE', 'VALID'), ('SCOTT', 'DEPT', 'TABLE', 'VALID'), ('SCOTT', 'EMP_V', 'VIEW', 'VALID'), ('HR', 'JOBS', 'TABLE', 'VALID');";
                    command.ExecuteNonQuery();
                }
            // Only the user varies between calls; the connection is always named scott.
            var model = new DataConnectionModel { Name = "scott", Provider = Constants.OracleProviderId, ConnectionString = $"Server={file};User Id={user}" };
            return ServiceManager.GetService<IDataConnectionService>().CreateConnection(model, false);
        }

        /// <summary>
        /// Each row read also counts the object's rows by a query run while the first one reads.
        /// </summary>
        [Fact]
        public void QueryHelperReturnsTheStandInsRows_ServerAndUserComeFromIt()
        {
            IDataConnectionSupport support = Connect("scott").ConnectionSupport;
            var names = new List<string>();
            // An ExecuteScalar runs for each row while the outer reader is still open, and its
            // count is appended to the name. DEPT occurs once in ALL_OBJECTS, so it becomes DEPT1.
            QueryHelper.ExecuteReader(support, "SELECT OBJECT_NAME FROM sys.all_objects WHERE OWNER = :owner ORDER BY OBJECT_NAME", reader =>
            {
                while (reader.Read())
                    names.Add(reader.GetString(0) + QueryHelper.ExecuteScalar(support, "SELECT COUNT(*) FROM ALL_OBJECTS WHERE OBJECT_NAME = :name", null, ("name", reader.GetString(0))));
            }, null, ("owner", "SCOTT"));

            Assert.Equal(new[] { "DEPT1", "EMP1", "EMP_V1" }, names);
            // The user was given in lower case, but Database reports SCOTT.
            Assert.Equal("SCOTT", support.Database);
            Assert.Equal(112000, support.ServerInformation.ServerVersionNumber);
            // HasDbaPrivileges is true because SESSION_ROLES holds a DBA row.
            Assert.True((bool)support.ServerInformation.GetProperty("HasDbaPrivileges"));
            Assert.False(support.ServerInformation.IsPropertySupported("ContainerId"));
        }

        [Fact]
        public void ExplorerListsSchemasFoldersAndObjects_ItsMenuGivesPartsCommandsTheNode()
        {
            IDataConnection connection = Connect("SCOTT");
            using (var explorer = new DatabaseExplorer())
            {
                TreeView tree = explorer.Controls.OfType<TreeView>().Single();
                TreeNode connectionNode = tree.Nodes.Cast<TreeNode>().Single();
                connectionNode.Expand();
                // The schemas are the ALL_USERS rows, HR then SCOTT.
                Assert.Equal(new[] { "HR", "SCOTT" }, connectionNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
                TreeNode scott = connectionNode.Nodes[1];
                scott.Expand();
                TreeNode tables = scott.Nodes.Cast<TreeNode>().Single(n => n.Text == "Tables");
                tables.Expand();
                // Tables lists only TABLE objects in name order, so the view EMP_V is absent.
                Assert.Equal(new[] { "DEPT", "EMP" }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text));

                tree.SelectedNode = tables.Nodes[1];
                // Selecting a node makes its connection the explorer service's current one.
                Assert.Same(connection, ServiceManager.GetService<IExplorerService>().CurrentConnection);
                tree.ContextMenuStrip.Show(tree, Point.Empty);
                tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Describe").PerformClick();
                tree.ContextMenuStrip.Close();
                Assert.Equal("EMP", ((ExplorerItem)NodeCommandModule.Received).Name);

                // EMP selected, the right button pressed on DEPT: its menu runs on DEPT.
                Rectangle dept = tables.Nodes[0].Bounds;
                // OnMouseDown is protected, so reflection raises a right-button press inside
                // DEPT's bounds. The test then checks that the menu acts on DEPT even though EMP
                // was selected.
                typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, dept.X + 1, dept.Y + 1, 0) });
                tree.ContextMenuStrip.Show(tree, dept.Location);
                tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Describe").PerformClick();
                tree.ContextMenuStrip.Close();
                Assert.Equal("DEPT", ((ExplorerItem)NodeCommandModule.Received).Name);

                tree.SelectedNode = connectionNode;
                tree.ContextMenuStrip.Show(tree, Point.Empty);
                // Describe is absent here because its status handler hides it for anything but an
                // ExplorerItem.
                Assert.DoesNotContain(tree.ContextMenuStrip.Items.Cast<ToolStripItem>(), i => i.Text == "Describe");
                tree.ContextMenuStrip.Close();
            }
        }

        [Fact]
        public void ConnectionsAndTheDefaultAreThereAfterARestart()
        {
            IDataConnection connection = Connect("SCOTT");
            // Initializing again without the test assembly reloads the connections from settings,
            // as a restart would.
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
            var connections = ServiceManager.GetService<IDataConnectionService>();
            IDataConnection kept = connections.GetDefaultConnection(Constants.OracleProviderId);

            Assert.Equal(connection.Name, kept.Name);
            Assert.Equal(connection.ConnectionSupport.ConnectionString, kept.ConnectionSupport.ConnectionString);
            // The kept connection is the only one, and the default is that very instance.
            Assert.Same(kept, connections.Single());
            // A provider id that nothing uses gives no default connection.
            Assert.Null(connections.GetDefaultConnection(Guid.NewGuid()));
        }
    }
}

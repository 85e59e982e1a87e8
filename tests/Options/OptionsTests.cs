/*
 * Checks the options system. Changes applied on the Environment General page reach the settings
 * file and survive reinitialization, and the options dialog lists every exported page by category.
 * Edit groups take effect only when committed. The recent-file list keeps MruItemsCount entries
 * and opens them from the File menu.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using Devart.Shell;
using Xunit;

namespace SytaTor.Tests.Options
{
    public class OptionsTests : IsolatedSettings
    {
        public OptionsTests()
        {
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
        }

        private static BaseOptionsControl CreateGeneralPage()
        {
            // The page is found by its OptionPageAttribute Id rather than by type name, and its
            // non-public constructor is allowed.
            Type page = ServiceManager.Exports.Single(t => t.GetCustomAttribute<OptionPageAttribute>()?.Id == "EnvGeneral");
            return (BaseOptionsControl)Activator.CreateInstance(page, true);
        }

        /// <summary>
        /// The search covers nested controls, and Single requires exactly one control with that
        /// name.
        /// </summary>
        private static T Find<T>(Control page, string name) where T : Control => (T)page.Controls.Find(name, true).Single();

        [Fact]
        public void ChangeAppliedOnEnvironmentGeneralIsReadBackAfterARestart()
        {
            // A Connections section is written first so that the test can show applying the page
            // leaves other sections of the settings file intact.
            SettingsFile.Write(new XElement("Connections", new XElement("Connection")));
            using (BaseOptionsControl page = CreateGeneralPage())
            {
                page.LoadToControls();
                Find<SpinEdit>(page, "edMruItemsCount").Value = 5;
                Find<CheckEdit>(page, "chkShowStatusBar").Checked = false;
                // ApplyChanges follows a successful ValidateControls.
                Assert.True(page.ValidateControls());
                page.ApplyChanges();
            }

            // Initializing again reads the settings back from the file, as a restart would.
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
            Assert.Equal(5, ServiceManager.Options.GetValue("Shell", "MruItemsCount"));
            Assert.Equal(false, ServiceManager.Options.GetValue("Shell", "ShowStatusBar"));
            Assert.NotNull(SettingsFile.Read("Connections").Element("Connection"));
            using (BaseOptionsControl page = CreateGeneralPage())
            {
                page.LoadToControls();
                // SpinEdit holds its value as a decimal, hence 5m.
                Assert.Equal(5m, Find<SpinEdit>(page, "edMruItemsCount").Value);
                page.DiscardChanges();
            }
        }

        [Fact]
        public void OptionsDialogListsTheExportedPagesByCategory()
        {
            using (var dialog = new OptionsDialog())
            {
                var categories = dialog.Controls.OfType<TreeView>().Single().Nodes.Cast<TreeNode>().ToList();
                Assert.Equal(new[] { "General" }, categories.Single(n => n.Text == "Environment").Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Every exported type carrying OptionPageAttribute must appear exactly once as a
                // node's Tag. Both sides are sorted by name, so their order does not matter.
                Assert.Equal(ServiceManager.Exports.Where(t => t.IsDefined(typeof(OptionPageAttribute))).OrderBy(t => t.Name),
                    categories.SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => (Type)n.Tag).OrderBy(t => t.Name));
            }
        }

        [Fact]
        public void CommittedEditTakesEffectInTheMainWindow_DiscardedEditChangesNothing()
        {
            using (var window = new MainWindow())
            {
                window.Show();
                StatusStrip statusBar = window.Controls.OfType<StatusStrip>().Single();
                Assert.True(statusBar.Visible);

                ServiceManager.Options.StartEditGroup("Shell").SetValue("ShowStatusBar", false);
                // Finishing with false discards the edit: the status bar stays visible, the value
                // stays true, and no settings file is written.
                ServiceManager.Options.FinishEditGroup("Shell", false);
                Assert.True(statusBar.Visible);
                Assert.Equal(true, ServiceManager.Options.GetValue("Shell", "ShowStatusBar"));
                Assert.False(File.Exists(SettingsFileName));

                ServiceManager.Options.StartEditGroup("Shell").SetValue("ShowStatusBar", false);
                // Committing with true makes the open main window hide its status bar at once.
                ServiceManager.Options.FinishEditGroup("Shell", true);
                Assert.False(statusBar.Visible);
                window.Close();
            }
        }

        [Fact]
        public void RecentFilesKeepTheCountOfEnvironmentGeneral_AndOpenFromTheFileMenu()
        {
            // With a count of 2, adding three files and then files[1] again moves files[1] to the
            // front and drops files[0], leaving files[1] followed by files[2].
            ServiceManager.Options.SetValue("Shell", "MruItemsCount", 2);
            string[] files = Enumerable.Range(0, 3).Select(i => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sql")).ToArray();
            foreach (string file in files)
            {
                File.WriteAllText(file, "SELECT 1 FROM dual;");
                RecentFiles.Add(file);
            }
            RecentFiles.Add(files[1]);
            Assert.Equal(new[] { files[1], files[2] }, RecentFiles.Items);

            using (var window = new MainWindow())
            {
                var fileMenu = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&File");
                fileMenu.ShowDropDown();
                var recent = fileMenu.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == "Recent &Files");
                Assert.Equal(new[] { files[1], files[2] }, recent.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                // The second menu item is files[2], and the opened document is named after its
                // file name.
                recent.DropDownItems[1].PerformClick();
                fileMenu.HideDropDown();
                Assert.Equal(Path.GetFileName(files[2]), ServiceManager.Documents.ActiveDocument.Name);
            }
            foreach (string file in files)
                File.Delete(file);
        }
    }
}

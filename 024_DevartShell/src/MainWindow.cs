using System;
using System.Reflection;
using System.Windows.Forms;

namespace Devart.Shell
{
    /// <summary>
    /// The main window: the menus that modules fill, the documents as tabs, and the status bar
    /// that Environment › General shows or hides. The main menu's bars are File, Database, Tools,
    /// Window and Help; Commands lists every command group.
    /// </summary>
    public class MainWindow : Form, IDispatcher
    {
        private static readonly (string Bar, string Text)[] MainBars =
        {
            ("FileMenu", "&File"), ("CRDatabaseMenu", "&Database"), ("ToolsMenu", "&Tools"), ("WindowMenu", "&Window"), ("HelpMenu", "&Help")
        };

        private readonly CommandService _commands = (CommandService)ServiceManager.CommandBars;
        private readonly StatusStrip _statusBar = new StatusStrip();

        public MainWindow()
        {
            Text = "SytaTor";
            Width = 1024;
            Height = 768;
            Documents = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(Documents);
            ((DocumentService)ServiceManager.Documents).Tabs = Documents;
            Controls.Add(((ErrorListService)ServiceManager.ErrorList).List);
            AddOutputWindow();
            AddToolWindows();
            MainMenuStrip = new MenuStrip();
            foreach (var (bar, text) in MainBars)
            {
                if (bar == "HelpMenu")
                    MainMenuStrip.Items.Add(CreateGroupsMenu());
                var menu = CreateBarMenu(bar, text);
                if (bar == "FileMenu")
                {
                    var recent = new ToolStripMenuItem("Recent &Files");
                    menu.DropDownOpening += (s, e) => FillRecentFiles(recent);
                    menu.DropDownItems.Add(recent);
                    menu.DropDownItems.Add(new ToolStripSeparator());
                    menu.DropDownItems.Add("E&xit", null, (s, e) => Close());
                }
                MainMenuStrip.Items.Add(menu);
            }
            foreach (ToolStripMenuItem menu in MainMenuStrip.Items)
                menu.Visible = menu.DropDownItems.Count > 0;
            Controls.Add(MainMenuStrip);
            _statusBar.Items.Add("Ready");
            _statusBar.Visible = (bool)ServiceManager.Options.GetValue("Shell", "ShowStatusBar");
            Controls.Add(_statusBar);
            ServiceManager.Options.OptionGroupChanged += OnOptionGroupChanged;
            Disposed += (s, e) => ServiceManager.Options.OptionGroupChanged -= OnOptionGroupChanged;
        }

        public TabControl Documents { get; }

        private void OnOptionGroupChanged(object sender, OptionGroupChangedEventArgs e)
        {
            if (e.GroupName == "Shell")
                _statusBar.Visible = (bool)ServiceManager.Options.GetValue("Shell", "ShowStatusBar");
        }

        /// <summary>
        /// The exported tool windows, as tabs of a panel docked left (or right, as their layout asks).
        /// </summary>
        private void AddToolWindows()
        {
            var toolWindows = new TabControl { Dock = DockStyle.Left, Width = 280 };
            var rightToolWindows = new TabControl { Dock = DockStyle.Right, Width = 280 };
            foreach (Type type in ServiceManager.Exports)
            {
                if (type.GetCustomAttribute<ToolWindowAttribute>() is ToolWindowAttribute toolWindow)
                {
                    var control = (Control)Activator.CreateInstance(type, true);
                    control.Dock = DockStyle.Fill;
                    var page = new TabPage(toolWindow.Caption) { Controls = { control } };
                    var layout = type.GetCustomAttribute<ToolWindowLayoutAttribute>();
                    var tabs = layout?.DockingSide == DockingSide.Right ? rightToolWindows : toolWindows;
                    if (layout?.Width > 0)
                        tabs.Width = layout.Width;
                    tabs.TabPages.Add(page);
                    ServiceManager.ToolWindows.Add(new Guid(toolWindow.Id), tabs, page);
                }
            }
            if (rightToolWindows.TabPages.Count > 0)
            {
                Controls.Add(new Splitter { Dock = DockStyle.Right });
                Controls.Add(rightToolWindows);
            }
            if (toolWindows.TabPages.Count == 0)
                return;
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(toolWindows);
        }

        /// <summary>
        /// The Output tool window, docked at the bottom, hidden until shown.
        /// </summary>
        private void AddOutputWindow()
        {
            var tabs = new TabControl { Dock = DockStyle.Bottom, Height = 150, Visible = false };
            var page = new TabPage(GlossaryRes.Output) { Controls = { new UI.OutputToolWindow { Dock = DockStyle.Fill } } };
            tabs.TabPages.Add(page);
            Controls.Add(tabs);
            ServiceManager.ToolWindows.Add(ToolWindows.Output, tabs, page);
        }

        private static void FillRecentFiles(ToolStripMenuItem recent)
        {
            recent.DropDownItems.Clear();
            foreach (string fileName in RecentFiles.Items)
                recent.DropDownItems.Add(fileName, null, (s, e) => RecentFiles.Open(fileName));
            recent.Visible = RecentFiles.Open != null && recent.DropDownItems.Count > 0;
        }

        private ToolStripMenuItem CreateGroupsMenu()
        {
            var groups = new ToolStripMenuItem("&Commands");
            foreach (string group in _commands.Groups)
            {
                var groupMenu = new ToolStripMenuItem(group);
                foreach (var command in _commands.GetCommands(group))
                    groupMenu.DropDownItems.Add(CreateCommandItem(command));
                groupMenu.DropDownOpening += (s, e) => UpdateItems(groupMenu);
                groups.DropDownItems.Add(groupMenu);
            }
            return groups;
        }

        private ToolStripMenuItem CreateBarMenu(string bar, string text)
        {
            var menu = new ToolStripMenuItem(text);
            foreach (var item in _commands.GetBarItems(bar))
            {
                if (item.BeginGroup && menu.DropDownItems.Count > 0)
                    menu.DropDownItems.Add(new ToolStripSeparator());
                if (item.Control != null)
                    menu.DropDownItems.Add(CreateCommandItem(item.Control));
                else
                    menu.DropDownItems.Add(CreateBarMenu(item.Name, item.Text));
            }
            menu.DropDownOpening += (s, e) => UpdateItems(menu);
            return menu;
        }

        private ToolStripMenuItem CreateCommandItem(CommandService.Command command)
        {
            var item = new ToolStripMenuItem(string.IsNullOrEmpty(command.Text) ? command.Name : command.Text) { Tag = command, ToolTipText = command.ToolTip };
            item.Click += (s, e) => _commands.Invoke(command, null);
            return item;
        }

        /// <summary>
        /// The update handlers set each command's state before its menu opens.
        /// </summary>
        private void UpdateItems(ToolStripMenuItem menu)
        {
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                if (item.Tag is CommandService.Command command)
                {
                    _commands.Update(command, null);
                    item.Enabled = command.Enabled;
                    item.Visible = command.Visible;
                    ((ToolStripMenuItem)item).Checked = command.Checked;
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
        private readonly Dictionary<Control, int> _askedWidths = new Dictionary<Control, int>();
        private readonly Dictionary<Control, Size> _hiddenSizes = new Dictionary<Control, Size>();
        private bool _fitting;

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
        /// The exported tool windows, as tabs of a panel docked left (or right or along the bottom, as their
        /// layout asks); the right and bottom panels are hidden until one of their windows is shown.
        /// </summary>
        private void AddToolWindows()
        {
            var toolWindows = new TabControl { Dock = DockStyle.Left, Width = 280 };
            var rightToolWindows = new TabControl { Dock = DockStyle.Right, Width = 280, Visible = false };
            var bottomToolWindows = new TabControl { Dock = DockStyle.Bottom, Height = ClientSize.Height / 2, Visible = false };
            foreach (Type type in ServiceManager.Exports)
            {
                if (type.GetCustomAttribute<ToolWindowAttribute>() is ToolWindowAttribute toolWindow)
                {
                    var control = (Control)Activator.CreateInstance(type, true);
                    control.Dock = DockStyle.Fill;
                    var page = new TabPage(toolWindow.Caption) { Controls = { control } };
                    var layout = type.GetCustomAttribute<ToolWindowLayoutAttribute>();
                    var tabs = layout?.DockingSide == DockingSide.Right ? rightToolWindows : layout?.DockingSide == DockingSide.Bottom ? bottomToolWindows : toolWindows;
                    if (layout?.Width > 0)
                        tabs.Width = layout.Width;
                    tabs.TabPages.Add(page);
                    ServiceManager.ToolWindows.Add(new Guid(toolWindow.Id), tabs, page);
                }
            }
            if (rightToolWindows.TabPages.Count > 0)
                AddPanel(rightToolWindows, new Splitter { Dock = DockStyle.Right, Visible = false });
            if (toolWindows.TabPages.Count > 0)
                AddPanel(toolWindows, new Splitter { Dock = DockStyle.Left });
            if (bottomToolWindows.TabPages.Count > 0)
                AddPanel(bottomToolWindows, new Splitter { Dock = DockStyle.Bottom, Visible = false });
        }

        /// <summary>
        /// Adds a panel of tool windows beside its splitter, which shows while the panel does; a side panel
        /// asks its width (its layout's, then what a splitter or ToolWindowService.Show gives it).
        /// </summary>
        private void AddPanel(TabControl tabs, Splitter splitter)
        {
            tabs.VisibleChanged += (s, e) => splitter.Visible = tabs.Visible;
            if (tabs.Dock != DockStyle.Bottom)
            {
                _askedWidths[tabs] = tabs.Width;
                tabs.SizeChanged += (s, e) =>
                {
                    if (!_fitting && !_hiddenSizes.ContainsKey(tabs))
                        _askedWidths[tabs] = tabs.Width;
                };
            }
            Controls.Add(splitter);
            Controls.Add(tabs);
        }

        /// <summary>
        /// Keeps the documents at least a third of the window's width: where the side panels shown ask more
        /// than the rest, each gets its share of it, the wider one giving up width first.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            _fitting = true;
            if (Visible)
                KeepHiddenPanelsAside();
            var shown = _askedWidths.Keys.Where(c => c.Visible).ToList();
            // Each panel beside its splitter (3 px).
            int room = Math.Max(0, ClientSize.Width - ClientSize.Width / 3 - 3 * shown.Count);
            foreach (Control panel in shown)
            {
                int others = shown.Where(c => c != panel).Sum(c => _askedWidths[c]);
                panel.Width = Math.Min(_askedWidths[panel], Math.Max(room - others, room / shown.Count));
            }
            base.OnLayout(levent);
            _fitting = false;
        }

        /// <summary>
        /// A splitter bounds its drag by the sizes of the controls docked beside it, and by those of
        /// the ones before it, hidden ones too (Mono's, where a hidden panel stands at 0, 0): while
        /// hidden, a docked panel is kept empty in the far corner, and gets its size back when shown.
        /// </summary>
        private void KeepHiddenPanelsAside()
        {
            foreach (Control control in Controls)
            {
                if (control.Dock == DockStyle.Fill || control.Dock == DockStyle.None)
                    continue;
                if (!control.Visible)
                {
                    if (!_hiddenSizes.ContainsKey(control))
                        _hiddenSizes[control] = control.Size;
                    control.Bounds = new Rectangle(ClientSize.Width, ClientSize.Height, 0, 0);
                }
                else if (_hiddenSizes.TryGetValue(control, out Size size))
                {
                    control.Size = size;
                    _hiddenSizes.Remove(control);
                }
            }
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

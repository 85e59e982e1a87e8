using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Devart.Shell
{
    /// <summary>
    /// The main window's tool windows by id.
    /// </summary>
    public class ToolWindowService
    {
        private readonly Dictionary<Guid, ToolWindow> windows = new Dictionary<Guid, ToolWindow>();

        /// <summary>
        /// Raised as a tool window's tab stops being the selected one.
        /// </summary>
        public event WindowEventHandler WindowDeactivated;

        internal void Add(Guid id, TabControl tabs, TabPage page)
        {
            if (!windows.ContainsKey(id) && !IsWatched(tabs))
            {
                tabs.Deselected += (s, e) =>
                {
                    foreach (ToolWindow window in windows.Values)
                    {
                        if (window.Page == e.TabPage)
                        {
                            WindowDeactivated?.Invoke(window);
                        }
                    }
                };
            }
            windows[id] = new ToolWindow(tabs, page);
        }

        /// <summary>
        /// Brings the tool window forward, a panel docked left at least half the main window wide (as far as
        /// the main window keeps the documents a third of its width); gives its control, or null when the
        /// main window has none of that id.
        /// </summary>
        public Control Show(Guid id)
        {
            if (!windows.TryGetValue(id, out ToolWindow window))
            {
                return null;
            }
            window.Show();
            return window.HostedControl;
        }

        /// <summary>
        /// The tool window of that id, or null when the main window has none.
        /// </summary>
        public IToolWindow Find(Guid id)
        {
            windows.TryGetValue(id, out ToolWindow window);
            return window;
        }

        private bool IsWatched(TabControl tabs)
        {
            foreach (ToolWindow window in windows.Values)
            {
                if (window.Tabs == tabs)
                {
                    return true;
                }
            }
            return false;
        }

        private class ToolWindow : IToolWindow
        {
            public ToolWindow(TabControl tabs, TabPage page)
            {
                Tabs = tabs;
                Page = page;
            }

            public TabControl Tabs { get; }

            public TabPage Page { get; }

            public Control HostedControl => Page.Controls[0];

            public bool Visible => Tabs.Visible && Tabs.SelectedTab == Page;

            public void Show()
            {
                ShowNoActivate();
                HostedControl.Focus();
            }

            public void ShowNoActivate()
            {
                Tabs.Visible = true;
                Tabs.SelectedTab = Page;
                if (Tabs.Dock == DockStyle.Left && Tabs.Parent != null)
                {
                    Tabs.Width = Math.Max(Tabs.Width, Tabs.Parent.ClientSize.Width / 2);
                }
            }
        }
    }
}

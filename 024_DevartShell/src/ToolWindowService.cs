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
        private readonly Dictionary<Guid, (TabControl Tabs, TabPage Page)> windows = new Dictionary<Guid, (TabControl, TabPage)>();

        internal void Add(Guid id, TabControl tabs, TabPage page)
        {
            windows[id] = (tabs, page);
        }

        /// <summary>
        /// Brings the tool window forward, its panel at least half the main window wide; gives its
        /// control, or null when the main window has none of that id.
        /// </summary>
        public Control Show(Guid id)
        {
            if (!windows.TryGetValue(id, out var window))
            {
                return null;
            }
            window.Tabs.SelectedTab = window.Page;
            if (window.Tabs.Parent != null)
            {
                window.Tabs.Width = Math.Max(window.Tabs.Width, window.Tabs.Parent.ClientSize.Width / 2);
            }
            return window.Page.Controls[0];
        }
    }
}

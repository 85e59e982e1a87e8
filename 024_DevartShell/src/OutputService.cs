using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Devart.Shell
{
    /// <summary>
    /// The text the parts write to the Output tool window, kept by pane ("General", …); the
    /// window shows it. Writing may come from any thread.
    /// </summary>
    public class OutputService
    {
        private readonly Dictionary<string, StringBuilder> panes = new Dictionary<string, StringBuilder>();
        private readonly Dictionary<string, bool> scrolls = new Dictionary<string, bool>();

        /// <summary>
        /// Raised after a line is written: the pane, and whether the window is to be shown.
        /// </summary>
        public event Action<string, bool> Written;

        public IList<string> Panes
        {
            get
            {
                lock (panes)
                {
                    return panes.Keys.ToList();
                }
            }
        }

        /// <summary>
        /// Writes the text as a line of the pane; activate shows the Output window.
        /// </summary>
        public void OutputString(string pane, string text, bool activate)
        {
            lock (panes)
            {
                if (!panes.TryGetValue(pane, out StringBuilder builder))
                {
                    panes.Add(pane, builder = new StringBuilder());
                }
                builder.AppendLine(text);
            }
            Written?.Invoke(pane, activate);
        }

        /// <summary>
        /// Whether the window keeps the pane's last line in view as lines are written.
        /// </summary>
        public void SetScroll(string pane, bool scroll)
        {
            lock (panes)
            {
                scrolls[pane] = scroll;
            }
        }

        public bool GetScroll(string pane)
        {
            lock (panes)
            {
                return !scrolls.TryGetValue(pane, out bool scroll) || scroll;
            }
        }

        public string GetText(string pane)
        {
            lock (panes)
            {
                return panes.TryGetValue(pane, out StringBuilder builder) ? builder.ToString() : string.Empty;
            }
        }

        public void Clear(string pane)
        {
            lock (panes)
            {
                if (panes.TryGetValue(pane, out StringBuilder builder))
                {
                    builder.Clear();
                }
            }
            Written?.Invoke(pane, false);
        }
    }
}

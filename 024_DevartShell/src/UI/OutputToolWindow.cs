/*
 * Shows the text of one Output pane at a time in a read-only box, chosen from a combo box of pane
 * names. It listens to ServiceManager.Output.Written for its whole life. Each notification is
 * marshalled onto the UI thread, unknown panes are added, and the pane's whole text is reloaded
 * when the written pane is the one shown.
 */
using System.Windows.Forms;
using Devart.Shell.Controls;

namespace Devart.Shell.UI
{
    /// <summary>
    /// The Output tool window: the panes of ServiceManager.Output, one shown at a time.
    /// </summary>
    internal class OutputToolWindow : ToolWindowControl
    {
        private readonly ComboBox cbPanes = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox edText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

        public OutputToolWindow()
        {
            Controls.Add(edText);
            // Added after the text box, so it docks first and sits above it.
            Controls.Add(cbPanes);
            // Choosing a pane by hand shows its text without scrolling.
            cbPanes.SelectedIndexChanged += (s, e) => ShowPane(false);
            ServiceManager.Output.Written += OnWritten;
            // Unsubscribing on dispose stops the output service from calling a closed window.
            Disposed += (s, e) => ServiceManager.Output.Written -= OnWritten;
            foreach (string pane in ServiceManager.Output.Panes)
            {
                cbPanes.Items.Add(pane);
            }
            if (cbPanes.Items.Count > 0)
            {
                cbPanes.SelectedIndex = 0;
            }
        }

        private void OnWritten(string pane, bool activate)
        {
            if (InvokeRequired)
            {
                // Re-posted so the combo box and text box are touched only on the UI thread.
                BeginInvoke(new MethodInvoker(() => OnWritten(pane, activate)));
                return;
            }
            if (!cbPanes.Items.Contains(pane))
            {
                cbPanes.Items.Add(pane);
            }
            // A write switches panes only when asked to, or when nothing is shown yet.
            if (activate || cbPanes.SelectedItem == null)
            {
                cbPanes.SelectedItem = pane;
            }
            if (Equals(cbPanes.SelectedItem, pane))
            {
                // Scrolls to the end only if the output service asks for it on that pane.
                ShowPane(ServiceManager.Output.GetScroll(pane));
            }
            if (activate)
            {
                ServiceManager.ToolWindows.Find(ToolWindows.Output)?.ShowNoActivate();
            }
        }

        private void ShowPane(bool scroll)
        {
            edText.Text = cbPanes.SelectedItem is string pane ? ServiceManager.Output.GetText(pane) : string.Empty;
            if (scroll)
            {
                edText.SelectionStart = edText.TextLength;
                edText.ScrollToCaret();
            }
        }
    }
}

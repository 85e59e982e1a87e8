using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// A box whose text filters a list: ApplyFilter is raised as the text changes (and on
    /// UpdateFilter); with ShowCount the box tells how many items the handler left.
    /// </summary>
    public class FilterEdit : UserControl
    {
        private readonly TextBox edText = new TextBox { Name = "edText", Dock = DockStyle.Fill };
        private readonly Label lbCount = new Label { Name = "lbCount", Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleRight, Visible = false };

        public FilterEdit()
        {
            Controls.Add(edText);
            Controls.Add(lbCount);
            Height = edText.PreferredHeight;
            edText.TextChanged += (s, e) => UpdateFilter();
        }

        public event ApplyFilterEventHandler ApplyFilter;

        public bool ShowCount
        {
            get => lbCount.Visible;
            set => lbCount.Visible = value;
        }

        public string FilterText
        {
            get => edText.Text;
            set => edText.Text = value;
        }

        /// <summary>
        /// Applies the text again (the list changed).
        /// </summary>
        public void UpdateFilter()
        {
            var args = new ApplyFilterEventArgs(edText.Text);
            ApplyFilter?.Invoke(this, args);
            lbCount.Text = string.Format(ShellSR.FilterFoundCount, args.FoundCount);
        }
    }
}

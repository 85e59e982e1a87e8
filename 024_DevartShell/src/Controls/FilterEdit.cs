using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Windows.Forms.Data;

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

        public event EventHandler<ApplyFilterEventArgs> ApplyFilter;

        public bool ShowCount
        {
            get => lbCount.Visible;
            set => lbCount.Visible = value;
        }

        public bool ReadOnly
        {
            get => edText.ReadOnly;
            set => edText.ReadOnly = value;
        }

        /// <summary>
        /// Kept only, as the following: the box shows no image, no menu of its own, and takes
        /// the height and border of a text box.
        /// </summary>
        public bool ShowImage { get; set; }

        public object MenuManager { get; set; }

        public bool EditorAutoHeight { get; set; }

        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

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
            lbCount.Text = string.Format(ShellSR.FilterFoundCount, args.FilteredCount);
        }
    }
}

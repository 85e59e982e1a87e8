using System;

namespace Devart.Shell.Controls
{
    public delegate void ApplyFilterEventHandler(object sender, ApplyFilterEventArgs e);

    /// <summary>
    /// A filter box's text is to be applied; the handler tells how many items it leaves (FoundCount).
    /// </summary>
    public class ApplyFilterEventArgs : EventArgs
    {
        public ApplyFilterEventArgs(string filterText)
        {
            FilterText = filterText;
        }

        public string FilterText { get; }

        public int FoundCount { get; set; }
    }
}

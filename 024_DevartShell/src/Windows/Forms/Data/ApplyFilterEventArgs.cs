using System;

namespace Devart.Windows.Forms.Data
{
    /// <summary>
    /// A filter box's text is to be applied; the handler tells how many items it leaves (FilteredCount).
    /// </summary>
    public class ApplyFilterEventArgs : EventArgs
    {
        public ApplyFilterEventArgs(string filterValue)
        {
            FilterValue = filterValue;
        }

        public string FilterValue { get; }

        public int FilteredCount { get; set; }

        /// <summary>
        /// How many there are, filtered or not.
        /// </summary>
        public int TotalCount { get; set; }
    }
}

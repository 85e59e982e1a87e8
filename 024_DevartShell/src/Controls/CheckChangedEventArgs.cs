/*
 * Carries the row, column and new state of a single check the user toggled; CheckColumnGridView
 * raises CheckChanged with it after the value has changed, while header clicks raise
 * GroupCheckToggled instead.
 */
using System;
using DevExpress.XtraGrid.Columns;

namespace Devart.Shell.Controls
{
    public delegate void CheckChangedEventHandler(object sender, CheckChangedEventArgs e);

    /// <summary>
    /// The user checked or unchecked the row's check of Column.
    /// </summary>
    public class CheckChangedEventArgs : EventArgs
    {
        public CheckChangedEventArgs(int rowHandle, GridColumn column, bool isChecked)
        {
            RowHandle = rowHandle;
            Column = column;
            Checked = isChecked;
        }

        public int RowHandle { get; }

        public GridColumn Column { get; }

        /// <summary>
        /// True when the check is now Checked, false when it is now Unchecked; a toggle never
        /// leaves a check Indeterminate.
        /// </summary>
        public bool Checked { get; }
    }
}

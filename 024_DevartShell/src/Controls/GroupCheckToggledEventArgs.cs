using System;
using DevExpress.XtraGrid.Columns;

namespace Devart.Shell.Controls
{
    public delegate void GroupCheckToggledEventHandler(object sender, GroupCheckToggledEventArgs e);

    /// <summary>
    /// A check column's header check was clicked: every enabled row of Column is being (or has been)
    /// set to checked, or to unchecked when Checked is false.
    /// </summary>
    public class GroupCheckToggledEventArgs : EventArgs
    {
        public GroupCheckToggledEventArgs(GridColumn column, bool isChecked)
        {
            Column = column;
            Checked = isChecked;
        }

        public GridColumn Column { get; }

        public bool Checked { get; }
    }
}

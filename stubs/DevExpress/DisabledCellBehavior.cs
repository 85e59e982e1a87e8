// Stands in for DevExpress's DevExpress.Utils.Behaviors.Common.DisabledCellBehavior and
// ProcessCellEventArgs (DevExpress is not to be used): attached to a GridView, it asks ProcessingCell
// for each cell shown whether the cell is disabled, and shows a disabled cell's text grayed.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Utils.Behaviors.Common
{
    public class DisabledCellBehavior : Behavior
    {
        public event EventHandler<ProcessCellEventArgs> ProcessingCell;

        protected override void OnAttach()
        {
            if (Target is GridView view)
            {
                view.CellFormatting += OnCellFormatting;
            }
        }

        protected override void OnDetach()
        {
            if (Target is GridView view)
            {
                view.CellFormatting -= OnCellFormatting;
            }
        }

        private void OnCellFormatting(int rowHandle, string fieldName, DataGridViewCellStyle style)
        {
            var args = new ProcessCellEventArgs(fieldName, rowHandle);
            ProcessingCell?.Invoke(this, args);
            if (args.Disabled)
            {
                style.ForeColor = SystemColors.GrayText;
            }
        }
    }

    public class ProcessCellEventArgs : EventArgs
    {
        public ProcessCellEventArgs(string fieldName, int recordId)
        {
            FieldName = fieldName;
            RecordId = recordId;
        }

        public string FieldName { get; }

        /// <summary>
        /// The row handle of the cell's row.
        /// </summary>
        public int RecordId { get; }

        public bool Disabled { get; set; }
    }
}

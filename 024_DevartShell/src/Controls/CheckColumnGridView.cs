using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// A grid view whose ICheckable cells show a check box, greyed while the value is not Enabled. A
    /// click on an enabled one, or Space while its cell is focused, checks it (unchecks it when it is
    /// checked), raises CheckChanged and repaints the grid, for the other checks may follow it. A check
    /// column (AddCheckColumn) shows its bool values as checks too, and has a check in its header,
    /// showing whether its enabled rows are all checked, all unchecked or mixed; a click on that check
    /// sets them all checked (all unchecked when they are all checked), between BeforeGroupCheckToggle
    /// and GroupCheckToggled.
    /// </summary>
    public class CheckColumnGridView : GridView
    {
        private const int GlyphMargin = 4;

        private readonly List<GridColumn> checkColumns = new List<GridColumn>();

        public CheckColumnGridView()
        {
            // A check shows no text (nor a tooltip of it).
            CustomColumnDisplayText += (sender, e) =>
            {
                if (e.Value is ICheckable)
                {
                    e.DisplayText = string.Empty;
                }
            };
        }

        public event GroupCheckToggledEventHandler BeforeGroupCheckToggle;

        public event GroupCheckToggledEventHandler GroupCheckToggled;

        public event CheckChangedEventHandler CheckChanged;

        /// <summary>
        /// Kept only: the cells' hints show as the grid shows them.
        /// </summary>
        public bool AlwaysShowHint { get; set; }

        /// <summary>
        /// Kept only, as the following: the options of the grid's look and behaviour that the grid
        /// leaves to WinForms.
        /// </summary>
        public bool AllowEditorNullInput { get; set; }

        public bool AllowReorderingDuringCustomization { get; set; }

        public ushort BestFitMaxColumnsCount { get; set; }

        public string CustomizationHelpKeyword { get; set; }

        public bool DoubleClickSupressesClick { get; set; }

        public bool KeepSelection { get; set; }

        public bool SimulateMultiCheck { get; set; }

        public bool UseGdiPlusPainter { get; set; }

        /// <summary>
        /// Gives the column a header check (once; a column added again stays as it is). The column
        /// is not sorted by a header click.
        /// </summary>
        public void AddCheckColumn(GridColumn column)
        {
            if (checkColumns.Contains(column))
            {
                return;
            }
            checkColumns.Add(column);
            column.OptionsColumn.AllowSort = DefaultBoolean.False;
            UpdateCheckStates(column);
        }

        /// <summary>
        /// Shows the column's header check as its rows are now.
        /// </summary>
        public void UpdateCheckStates(GridColumn column)
        {
            GridControl?.Invalidate(true);
        }

        protected override void OnCellPainting(int rowHandle, GridColumn column, DataGridViewCellPaintingEventArgs e)
        {
            if (rowHandle == GridControl.InvalidRowHandle)
            {
                if (checkColumns.Contains(column))
                {
                    PaintHeader(column, e);
                }
                return;
            }
            if (GetCheck(rowHandle, column) is ICheckable checkable)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
                HorzAlignment alignment = (column.RealColumnEdit as RepositoryItemCheckEdit)?.GlyphAlignment ?? HorzAlignment.Default;
                DrawGlyph(e.Graphics, GetGlyphBounds(e.Graphics, e.CellBounds, alignment), checkable.CheckState, checkable.Enabled);
                e.Handled = true;
            }
        }

        protected override void OnCellMouseClick(int rowHandle, GridColumn column, Size cellSize, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (rowHandle != GridControl.InvalidRowHandle)
            {
                Toggle(rowHandle, column);
                return;
            }
            if (checkColumns.Contains(column))
            {
                using (Graphics graphics = GridControl.CreateGraphics())
                {
                    if (GetGlyphBounds(graphics, new Rectangle(Point.Empty, cellSize), HorzAlignment.Near).Contains(e.Location))
                    {
                        ToggleGroup(column);
                    }
                }
            }
        }

        protected override void OnCellKeyDown(int rowHandle, GridColumn column, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space && column != null && Toggle(rowHandle, column))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Checks the row's enabled check (unchecks it when it is checked), tells CheckChanged and
        /// repaints the grid; false for no check or a disabled one.
        /// </summary>
        private bool Toggle(int rowHandle, GridColumn column)
        {
            ICheckable checkable = GetCheck(rowHandle, column);
            if (checkable == null || !checkable.Enabled)
            {
                return false;
            }
            checkable.CheckState = checkable.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            CheckChanged?.Invoke(this, new CheckChangedEventArgs(rowHandle, column, checkable.CheckState == CheckState.Checked));
            GridControl?.Invalidate(true);
            return true;
        }

        /// <summary>
        /// The row's check in the column: its ICheckable value, or its bool value in a check column
        /// (checking it sets the row's field); null for none.
        /// </summary>
        private ICheckable GetCheck(int rowHandle, GridColumn column)
        {
            object value = GetRowCellValue(rowHandle, column);
            if (value is ICheckable checkable)
            {
                return checkable;
            }
            if (value is bool && checkColumns.Contains(column))
            {
                return new FieldCheck(GetRow(rowHandle), column.FieldName);
            }
            return null;
        }

        private void ToggleGroup(GridColumn column)
        {
            var args = new GroupCheckToggledEventArgs(column, GetGroupCheckState(column) != CheckState.Checked);
            BeforeGroupCheckToggle?.Invoke(this, args);
            for (int row = 0; row < RowCount; row++)
            {
                if (GetCheck(row, column) is ICheckable checkable && checkable.Enabled)
                {
                    checkable.CheckState = args.Checked ? CheckState.Checked : CheckState.Unchecked;
                }
            }
            GroupCheckToggled?.Invoke(this, args);
            GridControl?.Invalidate(true);
        }

        /// <summary>
        /// Checked when the column's enabled checks are all checked, Unchecked when they are all
        /// unchecked (or there is none), else Indeterminate.
        /// </summary>
        private CheckState GetGroupCheckState(GridColumn column)
        {
            bool anyNotChecked = false;
            bool anyNotUnchecked = false;
            for (int row = 0; row < RowCount; row++)
            {
                if (GetCheck(row, column) is ICheckable checkable && checkable.Enabled)
                {
                    anyNotChecked |= checkable.CheckState != CheckState.Checked;
                    anyNotUnchecked |= checkable.CheckState != CheckState.Unchecked;
                }
            }
            if (!anyNotUnchecked)
            {
                return CheckState.Unchecked;
            }
            return anyNotChecked ? CheckState.Indeterminate : CheckState.Checked;
        }

        private void PaintHeader(GridColumn column, DataGridViewCellPaintingEventArgs e)
        {
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            Rectangle glyph = GetGlyphBounds(e.Graphics, e.CellBounds, HorzAlignment.Near);
            DrawGlyph(e.Graphics, glyph, GetGroupCheckState(column), true);
            var text = new Rectangle(glyph.Right + GlyphMargin, e.CellBounds.Top, e.CellBounds.Right - glyph.Right - 2 * GlyphMargin, e.CellBounds.Height);
            TextRenderer.DrawText(e.Graphics, e.FormattedValue as string, e.CellStyle.Font, text, e.CellStyle.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            e.Handled = true;
        }

        /// <summary>
        /// The check box's place in the cell: at its left (Near), its right (Far) or its middle,
        /// halfway down.
        /// </summary>
        private static Rectangle GetGlyphBounds(Graphics graphics, Rectangle cell, HorzAlignment alignment)
        {
            Size size = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            int x = alignment == HorzAlignment.Near ? cell.Left + GlyphMargin
                : alignment == HorzAlignment.Far ? cell.Right - GlyphMargin - size.Width
                : cell.Left + (cell.Width - size.Width) / 2;
            return new Rectangle(new Point(x, cell.Top + (cell.Height - size.Height) / 2), size);
        }

        private static void DrawGlyph(Graphics graphics, Rectangle bounds, CheckState state, bool enabled)
        {
            CheckBoxState glyph = state == CheckState.Checked ? (enabled ? CheckBoxState.CheckedNormal : CheckBoxState.CheckedDisabled)
                : state == CheckState.Indeterminate ? (enabled ? CheckBoxState.MixedNormal : CheckBoxState.MixedDisabled)
                : enabled ? CheckBoxState.UncheckedNormal : CheckBoxState.UncheckedDisabled;
            CheckBoxRenderer.DrawCheckBox(graphics, bounds.Location, glyph);
        }

        /// <summary>
        /// A row's bool field as a check.
        /// </summary>
        private class FieldCheck : ICheckable
        {
            private readonly object item;
            private readonly PropertyDescriptor property;

            public FieldCheck(object item, string fieldName)
            {
                this.item = item;
                property = TypeDescriptor.GetProperties(item).Find(fieldName, true);
            }

            public bool Enabled => !property.IsReadOnly;

            public CheckState CheckState
            {
                get => (bool)property.GetValue(item) ? CheckState.Checked : CheckState.Unchecked;
                set => property.SetValue(item, value == CheckState.Checked);
            }
        }
    }
}

using System.Windows.Forms;

namespace Devart.Windows.Forms
{
    /// <summary>
    /// A table layout filling its parent, laid out in one statement: BeginLayout().Add(control,
    /// column, row).ColSpan(n).FillVertically(percent)…EndLayout(). Rows and columns size to their
    /// controls unless FillVertically or FillHorizontally give them a share of the free space.
    /// </summary>
    public class DTableLayoutPanel : TableLayoutPanel
    {
        private Control last;

        public DTableLayoutPanel()
        {
            Dock = DockStyle.Fill;
        }

        public DTableLayoutPanel BeginLayout()
        {
            SuspendLayout();
            Controls.Clear();
            ColumnStyles.Clear();
            RowStyles.Clear();
            ColumnCount = RowCount = 0;
            last = null;
            return this;
        }

        public DTableLayoutPanel Add(Control control, int column, int row)
        {
            while (ColumnCount <= column)
            {
                ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                ColumnCount++;
            }
            while (RowCount <= row)
            {
                RowStyles.Add(new RowStyle(SizeType.AutoSize));
                RowCount++;
            }
            Controls.Add(control, column, row);
            last = control;
            return this;
        }

        /// <summary>
        /// The last control added spans that many columns.
        /// </summary>
        public DTableLayoutPanel ColSpan(int columns)
        {
            SetColumnSpan(last, columns);
            return this;
        }

        /// <summary>
        /// The last control's row takes that share of the free height, the control filling it.
        /// </summary>
        public DTableLayoutPanel FillVertically(float percent)
        {
            RowStyles[GetRow(last)] = new RowStyle(SizeType.Percent, percent);
            last.Dock = DockStyle.Fill;
            return this;
        }

        /// <summary>
        /// The column takes that share of the free width.
        /// </summary>
        public DTableLayoutPanel FillHorizontally(int column, float percent)
        {
            while (ColumnCount <= column)
            {
                ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                ColumnCount++;
            }
            ColumnStyles[column] = new ColumnStyle(SizeType.Percent, percent);
            return this;
        }

        /// <summary>
        /// Makes the columns, each sized to its controls but those given their own style (by index).
        /// </summary>
        public void InitColumnStyles(int count, params (int Index, ColumnStyle Style)[] styles)
        {
            ColumnStyles.Clear();
            ColumnCount = count;
            for (int i = 0; i < count; i++)
            {
                ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            }
            foreach ((int index, ColumnStyle style) in styles)
            {
                ColumnStyles[index] = style;
            }
        }

        /// <summary>
        /// Makes the rows, each sized to its controls but those given their own style (by index).
        /// </summary>
        public void InitRowStyles(int count, params (int Index, RowStyle Style)[] styles)
        {
            RowStyles.Clear();
            RowCount = count;
            for (int i = 0; i < count; i++)
            {
                RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }
            foreach ((int index, RowStyle style) in styles)
            {
                RowStyles[index] = style;
            }
        }

        public void EndLayout()
        {
            ResumeLayout(true);
        }
    }
}

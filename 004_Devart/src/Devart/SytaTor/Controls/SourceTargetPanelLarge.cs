/*
 * Shows fixed Source and Target captions over two labels whose texts the owner sets through
 * SourceText and TargetText. The panel keeps no state other than its labels.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// The two sides of a comparison named side by side (source on the left, target on the right).
	/// </summary>
	public class SourceTargetPanelLarge : UserControl
	{
		private readonly Label lbSource = new Label { Name = "lbSource", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
		private readonly Label lbTarget = new Label { Name = "lbTarget", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
		/// <summary>
		/// Each caption gets its own bold copy of the default font.
		/// </summary>
		private readonly Label lbSourceCaption = new Label { Name = "lbSourceCaption", AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
		private readonly Label lbTargetCaption = new Label { Name = "lbTargetCaption", AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) };

		public SourceTargetPanelLarge()
		{
			// Two equal-width columns; the caption row sizes to its text, and the value row takes
			// the rest of the height, where the middle-left aligned labels fill their cells.
			var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2, Padding = new Padding(8) };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			layout.Controls.Add(lbSourceCaption, 0, 0);
			layout.Controls.Add(lbTargetCaption, 1, 0);
			layout.Controls.Add(lbSource, 0, 1);
			layout.Controls.Add(lbTarget, 1, 1);
			lbSourceCaption.Text = CompareSR.SourceTargetControl_Source;
			lbTargetCaption.Text = CompareSR.SourceTargetControl_Target;
			Controls.Add(layout);
		}

		/// <summary>
		/// Passes straight through to the label, so the text read back is what is shown.
		/// </summary>
		public string SourceText
		{
			get => lbSource.Text;
			set => lbSource.Text = value;
		}

		public string TargetText
		{
			get => lbTarget.Text;
			set => lbTarget.Text = value;
		}
	}
}

using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace Devart.Windows.Forms.XtraEditors {
	/// <summary>
	/// A label that shows its image before its text.
	/// </summary>
	public class DLabelControl : LabelControl {
		public DLabelControl() {
			ImageAlign = ContentAlignment.MiddleLeft;
			TextAlign = ContentAlignment.MiddleRight;
		}

		public override Size GetPreferredSize(Size proposedSize) {
			Size size = base.GetPreferredSize(proposedSize);
			return Image == null ? size : new Size(size.Width + Image.Width + 4, Math.Max(size.Height, Image.Height));
		}
	}
}

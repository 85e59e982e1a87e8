// Stands in for DevExpress's DevExpress.XtraEditors.DropDownButton and DropDownArrowStyle (DevExpress is
// not to be used): a WinForms button, its image before its text, with a drop-down arrow part at its right
// edge. A press on the arrow part shows DropDownControl under the button; a click elsewhere is the
// button's Click.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DevExpress.XtraEditors
{
    public enum DropDownArrowStyle
    {
        /// <summary>
        /// The arrow part is drawn at the right edge, split from the rest.
        /// </summary>
        Default,

        /// <summary>
        /// As Default.
        /// </summary>
        Show,

        /// <summary>
        /// No arrow part: the whole button is the button.
        /// </summary>
        Hide
    }

    public class DropDownButton : SimpleButton
    {
        private const int ArrowWidth = 16;

        private DropDownArrowStyle _dropDownArrowStyle;

        public DropDownButton()
        {
            TextImageRelation = TextImageRelation.ImageBeforeText;
            UpdateArrowPart();
        }

        /// <summary>
        /// The menu shown under the button when the arrow part is pressed.
        /// </summary>
        public PopupMenu DropDownControl { get; set; }

        public DropDownArrowStyle DropDownArrowStyle
        {
            get => _dropDownArrowStyle;
            set
            {
                _dropDownArrowStyle = value;
                UpdateArrowPart();
            }
        }

        private bool HasArrow => _dropDownArrowStyle != DropDownArrowStyle.Hide;

        private Rectangle ArrowBounds => new Rectangle(ClientSize.Width - ArrowWidth, 0, ArrowWidth, ClientSize.Height);

        /// <summary>
        /// The size that fits the image, the text (with the button's margins) and the arrow part.
        /// </summary>
        public Size CalcBestSize()
        {
            Size text = TextRenderer.MeasureText(Text, Font);
            Image image = Image ?? (ImageList != null && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count ? ImageList.Images[ImageIndex] : null);
            int width = text.Width + (image == null ? 0 : image.Width + 4);
            int height = Math.Max(text.Height, image?.Height ?? 0);
            return new Size(width + Padding.Horizontal + 16, height + Padding.Vertical + 10);
        }

        /// <summary>
        /// A press on the arrow part shows the menu; it is not a press of the button, so no
        /// Click follows it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && HasArrow && ArrowBounds.Contains(e.Location))
            {
                Capture = false;
                DropDownControl?.ShowPopup(PointToScreen(new Point(0, Height)));
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!HasArrow)
            {
                return;
            }
            Rectangle arrow = ArrowBounds;
            e.Graphics.DrawLine(SystemPens.ControlDark, arrow.Left, arrow.Top + 4, arrow.Left, arrow.Bottom - 5);
            int x = arrow.Left + arrow.Width / 2;
            int y = arrow.Top + arrow.Height / 2 - 1;
            Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText;
            e.Graphics.FillPolygon(brush, new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
        }

        /// <summary>
        /// The image and text keep out of the arrow part.
        /// </summary>
        private void UpdateArrowPart()
        {
            Padding = new Padding(Padding.Left, Padding.Top, HasArrow ? ArrowWidth : 0, Padding.Bottom);
            Invalidate();
        }
    }
}

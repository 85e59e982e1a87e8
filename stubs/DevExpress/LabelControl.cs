// Stands in for DevExpress's DevExpress.XtraEditors.LabelControl (DevExpress is not to be used): a
// WinForms label that sizes itself as AutoSizeMode says and can draw a line beside or under its text.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Vertical,
        Horizontal
    }

    public enum LineLocation
    {
        Default,
        Bottom
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode _autoSizeMode;
        private LineLocation _lineLocation;
        private bool _lineVisible;

        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Font = Appearance.Options.UseFont ? Appearance.Font : null;
        }

        public AppearanceObject Appearance { get; }

        /// <summary>
        /// Default and Horizontal: the label fits its text; Vertical and None: it keeps the width
        /// it is given.
        /// </summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get => _autoSizeMode;
            set
            {
                _autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
            }
        }

        public LineLocation LineLocation
        {
            get => _lineLocation;
            set { _lineLocation = value; Invalidate(); }
        }

        public bool LineVisible
        {
            get => _lineVisible;
            set { _lineVisible = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!LineVisible)
                return;
            Size text = TextRenderer.MeasureText(e.Graphics, Text, Font);
            int bottom = ClientSize.Height - 1;
            if (LineLocation == LineLocation.Bottom)
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, bottom, ClientSize.Width, bottom);
            else
                e.Graphics.DrawLine(SystemPens.ControlDark, text.Width + 4, ClientSize.Height / 2, ClientSize.Width, ClientSize.Height / 2);
        }
    }
}

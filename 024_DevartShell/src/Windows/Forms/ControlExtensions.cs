using System.Windows.Forms;

namespace Devart.Windows.Forms
{
    public static class ControlExtensions
    {
        private const int IndentSize = 12;

        /// <summary>
        /// Anchors the control to the sides given (it keeps its distance to them as its cell grows).
        /// </summary>
        public static T Stick<T>(this T control, AnchorStyles sides) where T : Control
        {
            control.Anchor = sides;
            return control;
        }

        /// <summary>
        /// Sets the control's margin on the sides given to size, leaving its place in its cell.
        /// </summary>
        public static T Indent<T>(this T control, AnchorStyles sides, int size) where T : Control
        {
            Padding margin = control.Margin;
            control.Margin = new Padding(
                (sides & AnchorStyles.Left) != 0 ? size : margin.Left,
                (sides & AnchorStyles.Top) != 0 ? size : margin.Top,
                (sides & AnchorStyles.Right) != 0 ? size : margin.Right,
                (sides & AnchorStyles.Bottom) != 0 ? size : margin.Bottom);
            return control;
        }

        /// <summary>
        /// Moves the control in from the sides given (a part's controls under its separator), and
        /// has it fill the rest of its cell.
        /// </summary>
        public static T Indent<T>(this T control, AnchorStyles sides) where T : Control
        {
            Padding margin = Paddings.DefaultMargin;
            control.Margin = new Padding(
                margin.Left + ((sides & AnchorStyles.Left) != 0 ? IndentSize : 0),
                margin.Top + ((sides & AnchorStyles.Top) != 0 ? IndentSize : 0),
                margin.Right + ((sides & AnchorStyles.Right) != 0 ? IndentSize : 0),
                margin.Bottom + ((sides & AnchorStyles.Bottom) != 0 ? IndentSize : 0));
            control.Dock = DockStyle.Fill;
            return control;
        }
    }
}

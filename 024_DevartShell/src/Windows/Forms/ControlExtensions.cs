using System.Windows.Forms;

namespace Devart.Windows.Forms
{
    public static class ControlExtensions
    {
        private const int IndentSize = 12;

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

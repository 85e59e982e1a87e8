using System.Windows.Forms;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// A page or part of one that scales with the font of the form it is on.
    /// </summary>
    public class ScalableControl : UserControl
    {
        public ScalableControl()
        {
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}

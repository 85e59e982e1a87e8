using System.Windows.Forms;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// The base of the controls that documents and tool windows show; ShortcutContext names the
    /// keyboard shortcuts' scope while the control has the focus.
    /// </summary>
    public class ToolWindowControl : UserControl
    {
        public virtual string ShortcutContext => null;
    }
}

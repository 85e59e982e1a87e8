using System.Windows.Forms;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// A value a CheckColumnGridView shows as a check box: its state, which the user can change
    /// while it is Enabled.
    /// </summary>
    public interface ICheckable
    {
        CheckState CheckState { get; set; }

        bool Enabled { get; }
    }
}

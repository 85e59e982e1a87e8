using System.Windows.Forms;

namespace Devart.Shell
{
    public interface IMessageService
    {
        /// <summary>
        /// Asks the user a yes/no question; true for yes.
        /// </summary>
        bool AskQuestion(IWin32Window owner, string message, string caption);
    }

    internal class MessageService : IMessageService
    {
        public bool AskQuestion(IWin32Window owner, string message, string caption)
        {
            return MessageBox.Show(owner, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}

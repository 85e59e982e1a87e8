using System;
using System.Windows.Forms;

namespace Devart.Shell
{
    public interface IMessageService
    {
        /// <summary>
        /// Asks the user a yes/no question; true for yes.
        /// </summary>
        bool AskQuestion(IWin32Window owner, string message, string caption);

        /// <summary>
        /// Tells the user of an error: its message.
        /// </summary>
        void ShowError(IWin32Window owner, Exception exception);
    }

    internal class MessageService : IMessageService
    {
        public bool AskQuestion(IWin32Window owner, string message, string caption)
        {
            return MessageBox.Show(owner, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public void ShowError(IWin32Window owner, Exception exception)
        {
            MessageBox.Show(owner, exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

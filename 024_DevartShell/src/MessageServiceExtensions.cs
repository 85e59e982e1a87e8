using System.Windows.Forms;

namespace Devart.Shell
{
    /// <summary>
    /// Messages made of the service's own: a service that answers ShowMessage (as the tests' do)
    /// answers these too.
    /// </summary>
    public static class MessageServiceExtensions
    {
        /// <summary>
        /// Warns the user: the text with the warning icon and an OK button.
        /// </summary>
        public static void ShowWarning(this IMessageService service, IWin32Window owner, string text)
        {
            service.ShowMessage(owner, text, service.DefaultCaption, new[] { GlossaryRes.OkButton }, 0, 0, MessageIcon.Warning);
        }

        /// <summary>
        /// Tells the user of an error: the text (made of the arguments, when there are any) with the
        /// error icon and an OK button.
        /// </summary>
        public static void ShowError(this IMessageService service, IWin32Window owner, string text, params object[] args)
        {
            service.ShowMessage(owner, args.Length == 0 ? text : string.Format(text, args), service.DefaultCaption, new[] { GlossaryRes.OkButton }, 0, 0, MessageIcon.Error);
        }

        /// <summary>
        /// Asks a yes/no question under the program's caption; true for yes.
        /// </summary>
        public static bool AskQuestion(this IMessageService service, IWin32Window owner, string message)
        {
            return service.AskQuestion(owner, message, service.DefaultCaption);
        }
    }
}

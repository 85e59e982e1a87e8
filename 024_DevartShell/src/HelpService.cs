using System.IO;
using System.Windows.Forms;

namespace Devart.Shell
{
    /// <summary>
    /// The help: the topic of an F1 keyword in the help file beside the program.
    /// </summary>
    public class HelpService
    {
        public string HelpFile => Path.ChangeExtension(Application.ExecutablePath, ".chm");

        public void ShowHelpFromF1Keyword(string keyword)
        {
            Help.ShowHelp(null, HelpFile, HelpNavigator.KeywordIndex, keyword);
        }

        /// <summary>
        /// The topic of the keyword, over the owner (the main window for null).
        /// </summary>
        public void ShowHelpFromF1Keyword(string keyword, IWin32Window owner)
        {
            Help.ShowHelp((owner ?? ServiceManager.MainWindow) as Control, HelpFile, HelpNavigator.KeywordIndex, keyword);
        }
    }
}

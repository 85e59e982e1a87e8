using System;
using System.Windows.Forms;

namespace Devart.Shell
{
    public static class Program
    {
        /// <summary>
        /// No arguments: the main window. A first argument /command: the console mode, whose exit
        /// code is the command's.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0].StartsWith("/"))
            {
                ServiceManager.Initialize(IdeType.Cmd, typeof(Program).Assembly);
                return ConsoleHost.Run(args, Console.Out);
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
            var window = new MainWindow();
            ServiceManager.MainWindow = window;
            Application.Run(window);
            return (int)ErrorCodes.Success;
        }
    }
}

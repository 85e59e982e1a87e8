using System;
using System.ComponentModel;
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
                ReportLicense();
                return ConsoleHost.Run(args, Console.Out);
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An exception of a UI event is reported and the program goes on.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => ServiceManager.HandleException(null, e.Exception);
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
            var window = new MainWindow();
            ServiceManager.MainWindow = window;
            window.Shown += (s, e) => ReportLicense();
            Application.Run(window);
            ServiceManager.IsUnloading = true;
            return (int)ErrorCodes.Success;
        }

        /// <summary>
        /// The licence check at the start: without a licence the refusal is reported (a message box
        /// over the main window, the error stream in the console) and the program runs as a trial.
        /// </summary>
        private static void ReportLicense()
        {
            try
            {
                ServiceManager.Shell.ProductInfo.ValidateLicense(true);
            }
            catch (LicenseException e)
            {
                ServiceManager.HandleException(null, e);
            }
        }
    }
}

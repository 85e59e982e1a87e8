using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Devart.Shell.Common.Document;
using System.Reflection;
using System.Windows.Forms;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.SytaTor.Analytics;

namespace Devart.Shell
{
    /// <summary>
    /// The shell's services as the parts reach them. Initialize sets them up and loads the parts'
    /// export modules.
    /// </summary>
    public static class ServiceManager
    {
        private static ShellIocContainer container;
        private static CommandService commands;
        private static OptionService options;

        public static IIocContainer Container => container;

        public static ShellService Shell { get; } = new ShellService();

        public static FeatureService Features { get; } = new FeatureService();

        public static ICommandBarService CommandBars => commands;

        public static ICommandService Commands => commands;

        public static IShortcutManager Shortcuts => commands;

        public static IVisualStyleService VisualStyle => Shell;

        /// <summary>
        /// True once the main window has closed.
        /// </summary>
        public static bool IsUnloading { get; internal set; }

        /// <summary>
        /// The option groups; their values are kept in SettingsFile.
        /// </summary>
        public static IOptionService Options => options;

        /// <summary>
        /// Exported types that are neither registrations nor modules (tool windows, document
        /// factories, option pages, command-line providers, …), for the services that open them.
        /// </summary>
        public static IList<Type> Exports { get; } = new List<Type>();

        public static IList<ModuleBase> Modules { get; } = new List<ModuleBase>();

        public static IWin32Window MainWindow { get; set; }

        /// <summary>
        /// The open documents; the main window hosts them.
        /// </summary>
        public static IDocumentService Documents { get; private set; } = new DocumentService();

        public static TextEditorService TextEditors { get; } = new TextEditorService();

        public static IWindowService Windows => (IWindowService)Documents;

        public static IErrorListService ErrorList { get; private set; } = new ErrorListService();

        public static ImageService Images { get; } = new ImageService();

        public static HelpService Help { get; } = new HelpService();

        /// <summary>
        /// The events the parts publish to one another.
        /// </summary>
        public static IEventAggregator Events { get; } = new EventAggregator();

        /// <summary>
        /// The wait cursor over long work.
        /// </summary>
        public static WaitService Wait { get; } = new WaitService();

        /// <summary>
        /// The questions to the user (tests answer them with one of their own).
        /// </summary>
        public static IMessageService Messages { get; set; } = new MessageService();

        public static ToolWindowService ToolWindows { get; private set; } = new ToolWindowService();

        /// <summary>
        /// The text of the Output tool window's panes.
        /// </summary>
        public static OutputService Output { get; } = new OutputService();

        /// <summary>
        /// Runs work on the main window's thread; without a main window, on the caller's.
        /// </summary>
        public static IDispatcher SyncInvoke => MainWindow as IDispatcher ?? new CallerThreadInvoke();

        /// <summary>
        /// Usage statistics; they are sent while Environment › General's option is on.
        /// </summary>
        public static AnalyticsService Analytics { get; private set; }

        public static IIocContainer GetContainer(Guid provider) => container[provider];

        public static T GetService<T>() => container.Resolve<T>();

        /// <summary>
        /// parts: the assemblies whose export modules are loaded (the program's own, as a rule).
        /// </summary>
        public static void Initialize(IdeType ideType, params Assembly[] parts)
        {
            Shell.IdeType = ideType;
            Analytics = new AnalyticsService { Enabled = false };
            Analytics.Load(null);
            container = new ShellIocContainer();
            container.RegisterSingletone<ErrorReportService, IErrorReportService>();
            commands = new CommandService();
            options = new OptionService();
            Exports.Clear();
            Documents = new DocumentService();
            ErrorList = new ErrorListService();
            ToolWindows = new ToolWindowService();
            Modules.Clear();
            new ModuleLoader(container, commands).Load(parts);
            options.OptionGroupChanged += (s, e) => EnableAnalytics();
            EnableAnalytics();
        }

        private static void EnableAnalytics()
        {
            Analytics.Enabled = (bool)options.GetValue("Shell", "AnalyticsEnabled");
        }

        /// <summary>
        /// Reports an exception that its code caught: a message box in the GUI (on its thread), the
        /// error stream in the console; the error report goes with the usage statistics.
        /// </summary>
        public static void HandleException(object sender, Exception exception)
        {
            Analytics?.TrackException(exception);
            if (Shell.IdeType == IdeType.Cmd || MainWindow == null)
                Console.Error.WriteLine(exception.Message);
            else if (MainWindow is Control window && window.InvokeRequired)
                window.BeginInvoke(new Action(() => ShowError(exception)));
            else
                ShowError(exception);
        }

        /// <summary>
        /// Notes an exception that the code let pass: in the trace, not to the user.
        /// </summary>
        public static void TraceException(object sender, Exception exception)
        {
            System.Diagnostics.Trace.WriteLine($"{sender?.GetType().Name}: {exception}");
        }

        private static void ShowError(Exception exception)
        {
            MessageBox.Show(MainWindow, exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public class ShellService : IVisualStyleService
    {
        public IdeType IdeType { get; internal set; }

        public ProductInfo ProductInfo { get; } = new ProductInfo();

        /// <summary>
        /// The culture of the user interface.
        /// </summary>
        public CultureInfo Culture => CultureInfo.CurrentUICulture;

        /// <summary>
        /// The program's key under HKEY_CURRENT_USER, ending in a backslash.
        /// </summary>
        public string GetRegistryRoot() => @"Software\SytaTor\";

        /// <summary>
        /// A folder of the program's data: the folder of the settings file.
        /// </summary>
        public string GetDirectory(ShellDirectoryType type) => System.IO.Path.GetDirectoryName(SettingsFile.FileName);

        /// <summary>
        /// The WinForms default's colors.
        /// </summary>
        public System.Drawing.Color GetColor(SkinColors color)
        {
            return color == SkinColors.NormalText ? System.Drawing.SystemColors.WindowText : System.Drawing.SystemColors.Window;
        }
    }

    /// <summary>
    /// Every feature that the parts name is available in this edition.
    /// </summary>
    public class FeatureService
    {
        public bool IsAvailable(string feature) => true;
    }
}

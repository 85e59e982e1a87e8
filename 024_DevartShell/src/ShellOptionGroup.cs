/*
 * Declares the shell's option group as persistent properties, each with a declared default. The
 * constructor calls SetDefaults before anything else, and OptionService loads saved values over
 * that starting state.
 */
using System.ComponentModel;
using Devart.Shell.Common.OptionGroup;

namespace Devart.Shell
{
    /// <summary>
    /// The shell's options (Environment › General). The main window reads ShowStatusBar; usage
    /// statistics read AnalyticsEnabled.
    /// </summary>
    [OptionGroup(Name = "Shell")]
    public class ShellOptionGroup : OptionGroupBase
    {
        public ShellOptionGroup()
        {
            SetDefaults();
        }

        [Persistent, DefaultValue(true)]
        public bool CheckUpdatesOnStartup { get; set; }

        [Persistent, DefaultValue(true)]
        public bool ShowStatusBar { get; set; }

        [Persistent, DefaultValue(true)]
        public bool ShowSplash { get; set; }

        [Persistent, DefaultValue(false)]
        public bool AnalyticsEnabled { get; set; }

        [Persistent, DefaultValue(10)]
        public int WindowMenuItemsCount { get; set; }

        [Persistent, DefaultValue(10)]
        public int MruItemsCount { get; set; }

        [Persistent, DefaultValue(true)]
        public bool EnableFormSkins { get; set; }

        [Persistent, DefaultValue(true)]
        public bool EnableMenuAnimation { get; set; }

        /// <summary>
        /// OptionService saves each value through its type converter, so this enum is stored as its
        /// member name and read back the same way.
        /// </summary>
        [Persistent, DefaultValue(VisualStyle.Default)]
        public VisualStyle VisualStyle { get; set; }

        [Persistent, DefaultValue(StartupAction.ShowStartupPage)]
        public StartupAction StartupAction { get; set; }
    }
}

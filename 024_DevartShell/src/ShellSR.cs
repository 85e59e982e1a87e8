/*
 * Holds fixed English strings as static read-only properties. The ErrorCodes entries name run
 * outcomes, and the rest are general interface texts.
 */
namespace Devart.Shell
{
    /// <summary>
    /// The shell's texts.
    /// </summary>
    public static class ShellSR
    {
        public static string ErrorCodesSuccess => "Success";
        public static string ErrorCodesCtrlBreak => "The run was broken off";
        public static string ErrorCodesUsageError => "Usage error";
        public static string ErrorCodesIllegalArgumentDuplication => "An option is given more than once";
        public static string ErrorCodesUnsatisfiedAgrumentDependency => "A required option is missing";
        public static string ErrorCodesInvalidArgumentValue => "Invalid option value";
        public static string ErrorCodesTrialExpired => "The trial period has expired";
        public static string PleaseWait => "Please wait...";
        public static string BrowseFolder => "Browse for Folder";
        /// <summary>
        /// A format string: {0} takes the count, so 3 gives "3 found".
        /// </summary>
        public static string FilterFoundCount => "{0} found";
    }
}

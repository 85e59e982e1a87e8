/*
 * Holds the shell's fixed English error texts; the {0} and {1} slots are filled with
 * string.Format, as CommandLineProvider does with an option's name.
 */
namespace Devart.Shell
{
    /// <summary>
    /// The shell's error texts.
    /// </summary>
    public static class ErrorsRes
    {
        public static string FileNotExists => "The file '{0}' does not exist";
        public static string CmdLineUnknownSwitch => "Unknown option: /{0}";
        public static string CmdLineInvalidSwitchValue => "Invalid value of the option /{0}: {1}";
        public static string CmdLineDuplicateSwitch => "The option /{0} is given more than once";
        public static string CmdLineRequiredSwitch => "The option /{0} is required";
        public static string InvalidValue => "The value is not valid";
        public static string ErrorGeneral => "Error: {0}";
    }
}

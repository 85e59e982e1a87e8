using System;

namespace Devart.Shell.Core.CommandLine
{
    /// <summary>
    /// Ends a console command: its message is printed and ExitCode (one of ErrorCodes) is the
    /// program's.
    /// </summary>
    public class CommandLineException : Exception
    {
        public CommandLineException(int exitCode, string message, Exception innerException = null)
            : base(message, innerException)
        {
            ExitCode = exitCode;
        }

        public int ExitCode { get; }
    }

    /// <summary>
    /// A command line that doesn't fit the command: the command's usage is printed after it.
    /// </summary>
    public class CommandLineUsageException : CommandLineException
    {
        public CommandLineUsageException(string message)
            : base(ErrorCodes.UsageError, message)
        {
        }
    }
}

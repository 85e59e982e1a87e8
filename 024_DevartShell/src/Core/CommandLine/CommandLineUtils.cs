using System;

namespace Devart.Shell.Core.CommandLine
{
    /// <summary>
    /// What an error met by a console command ends in.
    /// </summary>
    public enum ErrorAction
    {
        /// <summary>
        /// The error is noted as a warning and the work goes on.
        /// </summary>
        Ignore,

        /// <summary>
        /// The object in error is left out and the work goes on.
        /// </summary>
        Skip,

        /// <summary>
        /// The work stops at the error.
        /// </summary>
        Stop
    }

    public static class CommandLineUtils
    {
        /// <summary>
        /// A CommandLineException of the exit code for an exception of that type (or one it wraps),
        /// else null.
        /// </summary>
        public static CommandLineException GetCommandLineExceptionFor<TException>(Exception exception, int exitCode) where TException : Exception
        {
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                if (e is TException)
                    return new CommandLineException(exitCode, e.Message, exception);
            }
            return null;
        }
    }
}

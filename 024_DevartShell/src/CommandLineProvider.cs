/*
 * Runs a console command in a fixed order and reports its failures. DoWork validates the command
 * line, then calls BeforeDoWork and DoWorkInternal. A CommandLineException becomes an error line,
 * plus a usage screen for usage errors, and its exit code; a cancellation returns the CtrlBreak
 * code. Subclasses supply the options: ReadOption consumes each one and CheckForRequiredOptions
 * reports any that never came, so the two share whatever state the subclass keeps. The description
 * methods feed the usage screen written at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Devart.Shell.Core.CommandLine;

namespace Devart.Shell
{
    /// <summary>
    /// A console command, exported with [CommandLineProvider("name")]. DoWork reads the options
    /// (ReadOption each, then CheckForRequiredOptions), runs BeforeDoWork and DoWorkInternal, and
    /// turns a CommandLineException into its message and exit code.
    /// </summary>
    public abstract class CommandLineProvider
    {
        /// <summary>
        /// Must be set before DoWork, because every error, warning and usage line goes through it;
        /// a null Output fails on the first write.
        /// </summary>
        public IOutput Output { get; set; }

        public virtual IDictionary<string, string> GetArgumentsDescription()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// The options of argument, by name; the empty name describes the argument itself.
        /// </summary>
        public virtual IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
        {
            return new Dictionary<string, string>();
        }

        public virtual string GetSamples(string providerName, string contextName, CommandLineOutputFormatType outputFormatType)
        {
            return string.Empty;
        }

        protected string FormatSamples(string samples, CommandLineOutputFormatType outputFormatType)
        {
            return samples;
        }

        /// <summary>
        /// The base list printed at the end of the usage screen; an override can add its own codes
        /// to it.
        /// </summary>
        public virtual List<ExitCodeInfo> GetExitCodes()
        {
            return new List<ExitCodeInfo>
            {
                new ExitCodeInfo(ErrorCodes.Success, ShellSR.ErrorCodesSuccess),
                new ExitCodeInfo(ErrorCodes.CtrlBreak, ShellSR.ErrorCodesCtrlBreak),
                new ExitCodeInfo(ErrorCodes.UsageError, ShellSR.ErrorCodesUsageError),
                new ExitCodeInfo(ErrorCodes.IllegalArgumentDuplication, ShellSR.ErrorCodesIllegalArgumentDuplication),
                new ExitCodeInfo(ErrorCodes.UnsatisfiedAgrumentDependency, ShellSR.ErrorCodesUnsatisfiedAgrumentDependency),
                new ExitCodeInfo(ErrorCodes.InvalidArgumentValue, ShellSR.ErrorCodesInvalidArgumentValue),
                new ExitCodeInfo(ErrorCodes.TrialExpired, ShellSR.ErrorCodesTrialExpired)
            };
        }

        /// <summary>
        /// Duplicates are counted before each option is read, so for /File and /file the first copy
        /// already finds a count of 2 and IllegalArgumentDuplication is thrown before ReadOption
        /// sees either copy. Names compare case-insensitively with the invariant culture. The
        /// required check runs only after every option has been read.
        /// </summary>
        public virtual void ValidateCommamdLine(ICommandLine commandLine)
        {
            foreach (ICommandLineOption option in commandLine.Options)
            {
                if (commandLine.Options.Count(o => string.Compare(o.Name, option.Name, true, CultureInfo.InvariantCulture) == 0) > 1)
                    throw new CommandLineException(ErrorCodes.IllegalArgumentDuplication, string.Format(ErrorsRes.CmdLineDuplicateSwitch, option.Name));
                ReadOption(commandLine.Argument, option);
            }
            string missing = CheckForRequiredOptions(commandLine.Argument);
            if (missing != null)
                throw new CommandLineException(ErrorCodes.UnsatisfiedAgrumentDependency, string.Format(ErrorsRes.CmdLineRequiredSwitch, missing));
        }

        /// <summary>
        /// By default every option is unknown, so an override must handle each name it accepts; a
        /// name that reaches this base call ends the run with CommandLineUsageException naming the
        /// option.
        /// </summary>
        public virtual void ReadOption(string argument, ICommandLineOption option)
        {
            throw new CommandLineUsageException(string.Format(ErrorsRes.CmdLineUnknownSwitch, option.Name));
        }

        /// <summary>
        /// The name of a required option that is missing, or null.
        /// </summary>
        protected virtual string CheckForRequiredOptions(string argument)
        {
            return null;
        }

        /// <summary>
        /// On success the value DoWorkInternal returns is the exit code; exceptions other than
        /// CommandLineException and cancellation pass through to the caller.
        /// </summary>
        public int DoWork(ICommandLine commandLine)
        {
            try
            {
                ValidateCommamdLine(commandLine);
                BeforeDoWork(commandLine);
                return DoWorkInternal(commandLine);
            }
            catch (CommandLineException e)
            {
                WriteCategoryLine(ErrorCategory.Error, e.Message);
                // Only usage errors print the usage screen, after the error line, for the argument
                // being run.
                if (e.ExitCode == ErrorCodes.UsageError)
                    WriteUsage(commandLine.Argument);
                return e.ExitCode;
            }
            catch (Exception e) when (e is OperationCanceledException || e is AggregateException aggregate && aggregate.InnerException is OperationCanceledException)
            {
                // An error that stops the work (the stop error mode) was reported where it was met.
                return ErrorCodes.CtrlBreak;
            }
        }

        protected virtual void BeforeDoWork(ICommandLine commandLine)
        {
        }

        protected abstract int DoWorkInternal(ICommandLine commandLine);

        /// <summary>
        /// Error and Fatal both go to WriteError, Warning goes to WriteWarning, and every other
        /// category is written as a plain message.
        /// </summary>
        protected void WriteCategoryLine(ErrorCategory category, string message)
        {
            switch (category)
            {
                case ErrorCategory.Error:
                case ErrorCategory.Fatal:
                    Output.WriteError(message);
                    break;
                case ErrorCategory.Warning:
                    Output.WriteWarning(message);
                    break;
                default:
                    Output.WriteMessage(message);
                    break;
            }
        }

        /// <summary>
        /// Example: for argument export, an empty-name entry "Exports data" and an option file
        /// described as "target path", this prints "/export  Exports data", then "  /file" padded
        /// to 16 characters before its text, then any samples, then each exit code right-aligned to
        /// three places, so code 2 shows as "    2" followed by two spaces and its description.
        /// Without an empty-name entry the first line ends after the name.
        /// </summary>
        private void WriteUsage(string argument)
        {
            IDictionary<string, string> options = GetOptionsDescription(argument, CommandLineOutputFormatType.Text);
            Output.WriteMessage(string.Format("/{0}  {1}", argument, options.TryGetValue(string.Empty, out string text) ? text : null));
            foreach (var option in options.Where(o => o.Key.Length > 0))
                Output.WriteMessage(string.Format("  /{0,-16} {1}", option.Key, option.Value));
            string samples = GetSamples(argument, null, CommandLineOutputFormatType.Text);
            if (!string.IsNullOrEmpty(samples))
                Output.WriteMessage(samples);
            Output.WriteMessage("Exit codes:");
            foreach (ExitCodeInfo code in GetExitCodes())
                Output.WriteMessage(string.Format("  {0,3}  {1}", code.Code, code.Description));
        }
    }
}

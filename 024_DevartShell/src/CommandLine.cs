/*
 * Turns console arguments into a command line: the first argument, without its leading slashes, is
 * the Argument, and each later one becomes a name/value option in the order given. The constructor
 * is private, so Parse builds each CommandLine. ExitCodeInfo pairs an exit code with its
 * description.
 */
using System.Collections.Generic;

namespace Devart.Shell
{
    /// <summary>
    /// A parsed command line: /argument followed by /name:value options.
    /// </summary>
    public interface ICommandLine
    {
        string Argument { get; }

        IList<ICommandLineOption> Options { get; }
    }

    public interface ICommandLineOption
    {
        string Name { get; }

        /// <summary>
        /// The text after the colon, without its surrounding quotes; null for /name alone.
        /// </summary>
        string Value { get; }
    }

    public enum CommandLineOutputFormatType
    {
        Text
    }

    public class ExitCodeInfo
    {
        public ExitCodeInfo(int code, string description)
        {
            Code = code;
            Description = description;
        }

        public int Code { get; }

        public string Description { get; }
    }

    internal class CommandLine : ICommandLine
    {
        private CommandLine(string argument, IList<ICommandLineOption> options)
        {
            Argument = argument;
            Options = options;
        }

        public string Argument { get; }

        public IList<ICommandLineOption> Options { get; }

        /// <summary>
        /// args[0] is /argument; each other one is /name, /name:value or /name:"quoted value".
        /// </summary>
        public static CommandLine Parse(string[] args)
        {
            var options = new List<ICommandLineOption>();
            // Starts at 1 because args[0] is the argument. Args needs at least one element, and
            // with exactly one the option list is empty.
            for (int i = 1; i < args.Length; i++)
            {
                string arg = args[i].TrimStart('/');
                // Only the first colon splits, so /out:"C:\x" gives name out and value "C:\x",
                // which is then unquoted to C:\x.
                int colon = arg.IndexOf(':');
                string value = colon < 0 ? null : arg.Substring(colon + 1);
                // A lone quote stays as it is, since the length must exceed 1, while "" becomes an
                // empty value.
                if (value != null && value.Length > 1 && value[0] == '"' && value[value.Length - 1] == '"')
                    value = value.Substring(1, value.Length - 2);
                options.Add(new Option { Name = colon < 0 ? arg : arg.Substring(0, colon), Value = value });
            }
            return new CommandLine(args[0].TrimStart('/'), options);
        }

        private class Option : ICommandLineOption
        {
            public string Name { get; set; }

            public string Value { get; set; }
        }
    }
}

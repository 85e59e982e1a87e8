using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Devart.Shell
{
    /// <summary>
    /// The console mode: the first argument, /command, names the exported command-line provider to
    /// run (if its feature is available) with the other arguments as its options; its exit code is
    /// the program's.
    /// </summary>
    public static class ConsoleHost
    {
        public static int Run(string[] args, TextWriter output)
        {
            CommandLine commandLine = CommandLine.Parse(args);
            Type provider = ServiceManager.Exports.FirstOrDefault(t => typeof(CommandLineProvider).IsAssignableFrom(t)
                && t.GetCustomAttribute<CommandLineProviderAttribute>() is CommandLineProviderAttribute attribute
                && string.Equals(attribute.Name, commandLine.Argument, StringComparison.OrdinalIgnoreCase)
                && (attribute.Feature == null || ServiceManager.Features.IsAvailable(attribute.Feature)));
            if (provider != null)
            {
                var instance = (CommandLineProvider)Activator.CreateInstance(provider, true);
                instance.Output = new ConsoleOutput(output);
                return instance.DoWork(commandLine);
            }
            output.WriteLine($"Unknown command: {args[0]}");
            output.WriteLine("Usage: SytaTor.exe /<command> [/<option>:<value> ...]");
            output.WriteLine("Commands:");
            foreach (var attribute in ServiceManager.Exports.Select(t => t.GetCustomAttribute<CommandLineProviderAttribute>()).Where(a => a != null))
                output.WriteLine("  /" + attribute.Name);
            return ErrorCodes.UsageError;
        }
    }
}

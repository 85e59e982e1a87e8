using System.IO;
using System.Linq;
using System.Reflection;

namespace Devart.Shell
{
    /// <summary>
    /// The console mode: the first argument, /command, names the command-line provider to run.
    /// </summary>
    public static class ConsoleHost
    {
        public static int Run(string[] args, TextWriter output)
        {
            output.WriteLine($"Unknown command: {args[0]}");
            output.WriteLine("Usage: SytaTor.exe /<command> [/<option>:<value> ...]");
            output.WriteLine("Commands:");
            foreach (var attribute in ServiceManager.Exports.Select(t => t.GetCustomAttribute<CommandLineProviderAttribute>()).Where(a => a != null))
                output.WriteLine("  /" + attribute.Name);
            return (int)ErrorCodes.UsageError;
        }
    }
}

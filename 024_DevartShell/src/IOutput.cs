/*
 * Declares where a console command writes its output and gives a TextWriter-based implementation
 * that writes one line per call.
 */
using System.IO;

namespace Devart.Shell
{
    /// <summary>
    /// Where a console command writes: messages, warnings, errors and progress (name is the
    /// progress's title).
    /// </summary>
    public interface IOutput
    {
        void WriteMessage(string message);

        void WriteWarning(string message);

        void WriteError(string message);

        void WriteProgress(string message, string name);
    }

    internal class ConsoleOutput : IOutput
    {
        private readonly TextWriter _writer;

        public ConsoleOutput(TextWriter writer)
        {
            _writer = writer;
        }

        public void WriteMessage(string message) => _writer.WriteLine(message);

        /// <summary>
        /// Warnings and errors differ only by their prefix, because all of them go to the same
        /// writer.
        /// </summary>
        public void WriteWarning(string message) => _writer.WriteLine("Warning: " + message);

        public void WriteError(string message) => _writer.WriteLine("Error: " + message);

        /// <summary>
        /// The progress title is not written; each call prints just its message on a new line.
        /// </summary>
        public void WriteProgress(string message, string name) => _writer.WriteLine(message);
    }
}

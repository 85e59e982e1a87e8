// The utilities' messages: to the standard error, and to the LOG file when one is given.
using System;
using System.IO;

namespace OracleUtilities
{
    internal class Log : IDisposable
    {
        private readonly StreamWriter file;

        public Log(string path)
        {
            if (!string.IsNullOrEmpty(path))
                file = new StreamWriter(path, false);
        }

        public void WriteLine(string text)
        {
            Console.Error.WriteLine(text);
            file?.WriteLine(text);
        }

        public void Dispose()
        {
            file?.Dispose();
        }
    }
}

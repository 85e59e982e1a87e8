// Stands in for Oracle's exp and imp utilities (the Oracle client can't be had): one program, run as
// exp or imp by its file name. It takes its parameters as the utilities do (KEY=VALUE arguments, and
// PARFILE, a file of them, a line each), writes its messages to the standard error and the LOG file,
// and does its work on the stand-in server through the provider stand-in. Exit codes: 0 success, 3
// success with warnings, 1 failure (the last message then is EXP-00000 or IMP-00000).
using System;
using System.IO;
using System.Reflection;

namespace OracleUtilities
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            bool export = !string.Equals(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location), "imp", StringComparison.OrdinalIgnoreCase);
            Parameters parameters = Parameters.Read(args);
            using (var log = new Log(parameters.Get("LOG")))
            {
                log.WriteLine((export ? "Export" : "Import") + ": Release 19.0.0.0.0 - Production on " + DateTime.Now.ToString("ddd MMM d HH:mm:ss yyyy", System.Globalization.CultureInfo.InvariantCulture));
                log.WriteLine(string.Empty);
                return export ? new Exp(parameters, log).Run() : new Imp(parameters, log).Run();
            }
        }
    }
}

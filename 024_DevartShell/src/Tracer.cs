using System;
using System.Diagnostics;
using System.Globalization;

namespace Devart.Shell
{
    /// <summary>
    /// The program's trace (System.Diagnostics.Trace): what it notes for the developer, not the user.
    /// </summary>
    public static class Tracer
    {
        public static void WriteException(Exception exception)
        {
            Trace.WriteLine(exception.ToString());
        }

        public static void WriteInfoLine(string format, params object[] args)
        {
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }
}

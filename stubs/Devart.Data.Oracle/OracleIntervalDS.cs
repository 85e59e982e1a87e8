// Stands in for Devart.Data.Oracle's OracleIntervalDS: an INTERVAL DAY TO SECOND; its text is
// Oracle's, +DD HH:MI:SS.FFFFFF.
using System;
using System.Globalization;

namespace Devart.Data.Oracle
{
    public struct OracleIntervalDS
    {
        private readonly long ticks;

        public OracleIntervalDS(TimeSpan value)
        {
            ticks = value.Ticks;
        }

        public TimeSpan Value => new TimeSpan(ticks);

        public override string ToString() => (ticks < 0 ? "-" : "+") + Value.Duration().Days.ToString("00", CultureInfo.InvariantCulture) + " "
            + Value.Duration().ToString(@"hh\:mm\:ss\.ffffff", CultureInfo.InvariantCulture);
    }
}

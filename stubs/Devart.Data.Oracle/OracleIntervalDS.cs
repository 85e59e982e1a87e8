// Stands in for Devart.Data.Oracle's OracleIntervalDS: an INTERVAL DAY TO SECOND.
using System;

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
    }
}

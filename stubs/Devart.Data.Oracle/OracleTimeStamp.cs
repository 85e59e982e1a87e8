// Stands in for Devart.Data.Oracle's OracleTimeStamp: an Oracle TIMESTAMP [WITH [LOCAL] TIME
// ZONE]: the time and its offset from UTC, in a fixed size.
using System;

namespace Devart.Data.Oracle
{
    public struct OracleTimeStamp
    {
        private readonly long ticks;
        private readonly long offsetTicks;

        public OracleTimeStamp(DateTime value, TimeSpan offset)
        {
            ticks = value.Ticks;
            offsetTicks = offset.Ticks;
        }

        public DateTime Value => new DateTime(ticks);

        public TimeSpan Offset => new TimeSpan(offsetTicks);
    }
}

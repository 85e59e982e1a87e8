// Stands in for Devart.Data.Oracle's OracleTimeStamp: an Oracle TIMESTAMP [WITH [LOCAL] TIME
// ZONE]: the time and its offset from UTC, in a fixed size; made with an offset, a TIMESTAMP WITH
// TIME ZONE. Its text is yyyy-MM-dd HH:mm:ss, the fraction's digits, and a TIMESTAMP WITH TIME
// ZONE's offset (+hh:mm).
using System;
using System.Globalization;

namespace Devart.Data.Oracle
{
    public struct OracleTimeStamp
    {
        private readonly long ticks;
        private readonly long offsetTicks;
        private readonly OracleDbType type;

        public OracleTimeStamp(DateTime value)
        {
            ticks = value.Ticks;
            offsetTicks = 0;
            type = OracleDbType.TimeStamp;
        }

        public OracleTimeStamp(DateTime value, TimeSpan offset)
        {
            ticks = value.Ticks;
            offsetTicks = offset.Ticks;
            type = OracleDbType.TimeStampTZ;
        }

        public DateTime Value => new DateTime(ticks);

        public TimeSpan Offset => new TimeSpan(offsetTicks);

        public TimeSpan TimeZoneOffset => Offset;

        public OracleDbType TimeStampType => type;

        /// <summary>
        /// The time zone as its offset: +hh:mm or -hh:mm.
        /// </summary>
        public string TimeZone => (Offset < TimeSpan.Zero ? "-" : "+") + Offset.ToString(@"hh\:mm", CultureInfo.InvariantCulture);

        public override string ToString()
        {
            string text = Value.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
            return type == OracleDbType.TimeStampTZ ? text + (Offset < TimeSpan.Zero ? " -" : " +") + Offset.ToString(@"hh\:mm", CultureInfo.InvariantCulture) : text;
        }
    }
}

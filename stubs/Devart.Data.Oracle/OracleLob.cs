// Stands in for Devart.Data.Oracle's OracleLob and OracleDate: a CLOB's text as the stand-in server's
// reader hands it (OracleDataReader gives an OracleLob for a CLOB or NCLOB column), and the type of
// Oracle date values (to the second), which the stand-in never returns (its dates are text) but
// binds (OracleCommand) as its text, yyyy-MM-dd HH:mm:ss.
using System;
using System.Globalization;

namespace Devart.Data.Oracle
{
    public class OracleLob
    {
        private readonly string value;

        public OracleLob(string value)
        {
            this.value = value;
        }

        public bool IsNull => value == null;

        public override string ToString() => value;
    }

    public struct OracleDate
    {
        private readonly long ticks;

        public OracleDate(DateTime value)
        {
            ticks = value.Ticks - value.Ticks % TimeSpan.TicksPerSecond;
        }

        public DateTime Value => new DateTime(ticks);

        public OracleTimeStamp ToOracleTimeStamp() => new OracleTimeStamp(Value);

        public override string ToString() => Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
}

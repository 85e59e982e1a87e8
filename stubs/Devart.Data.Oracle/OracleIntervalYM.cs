// Stands in for Devart.Data.Oracle's OracleIntervalYM: an INTERVAL YEAR TO MONTH, in months; its
// text is Oracle's, +YY-MM.
using System;
using System.Globalization;

namespace Devart.Data.Oracle
{
    public struct OracleIntervalYM
    {
        private readonly int months;

        public OracleIntervalYM(int years, int months)
        {
            this.months = years * 12 + months;
        }

        public int Years => months / 12;

        public int Months => months % 12;

        public override string ToString() => (months < 0 ? "-" : "+") + Math.Abs(Years).ToString("00", CultureInfo.InvariantCulture) + "-"
            + Math.Abs(Months).ToString("00", CultureInfo.InvariantCulture);
    }
}

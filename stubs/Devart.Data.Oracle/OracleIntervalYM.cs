// Stands in for Devart.Data.Oracle's OracleIntervalYM: an INTERVAL YEAR TO MONTH, in months.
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
    }
}

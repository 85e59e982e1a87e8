// Stands in for Devart.Data.Oracle's OracleNumber: an Oracle NUMBER, here as a decimal; its text
// is the invariant culture's.
using System.Globalization;

namespace Devart.Data.Oracle
{
    public struct OracleNumber
    {
        private readonly decimal value;

        public OracleNumber(decimal value)
        {
            this.value = value;
        }

        public decimal Value => value;

        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
    }
}

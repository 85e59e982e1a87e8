// Stands in for Devart.Data.Oracle's OracleLob and OracleDate: a CLOB's text as the stand-in server's
// reader hands it (OracleDataReader gives an OracleLob for a CLOB or NCLOB column), and the type of
// Oracle date values, which the stand-in never returns (its dates are text).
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
    }
}

// Stands in for Devart.Data.Oracle's OracleDbType (the provider can't be had): the Oracle types a
// value is sent as.
namespace Devart.Data.Oracle
{
    public enum OracleDbType
    {
        VarChar,
        TimeStamp,
        TimeStampTZ
    }
}

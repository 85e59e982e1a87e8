// Stands in for Devart.Data.Oracle's OraclePipeMessage (the provider can't be had): an item of a
// DBMS_PIPE message, its value and the Oracle type it is sent as; its text is the value's.
using System;

namespace Devart.Data.Oracle
{
    public class OraclePipeMessage
    {
        public OraclePipeMessage(object value, OracleDbType dbType)
        {
            Value = value;
            OracleDbType = dbType;
        }

        public object Value { get; }

        public OracleDbType OracleDbType { get; }

        public override string ToString() => Convert.ToString(Value);
    }
}

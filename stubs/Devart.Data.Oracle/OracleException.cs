// Stands in for Devart.Data.Oracle's OracleException. Errors of the stand-in server (SQLite) carry
// SQLite's result code and message.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Devart.Data.Oracle
{
    public class OracleException : DbException
    {
        public OracleException(int code, string message) : base(message)
        {
            Code = code;
        }

        internal OracleException(SqliteException exception) : base(exception.Message, exception)
        {
            Code = (int)exception.ErrorCode;
        }

        /// <summary>
        /// The server's error number (the stand-in's: SQLite's result code).
        /// </summary>
        public int Code { get; }
    }
}

// Stands in for Devart.Data.Oracle's OracleConnectionStringBuilder and OracleConnectMode (the
// provider can't be had): the keys that the code reads. With the stand-in server, Server names
// the SQLite database file.
using System;
using System.Data.Common;

namespace Devart.Data.Oracle
{
    public enum OracleConnectMode
    {
        Default,
        Normal,
        SysDba,
        SysOper
    }

    public class OracleConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OracleConnectionStringBuilder()
        {
        }

        public OracleConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string Server { get => Get("Server"); set => this["Server"] = value; }

        public string Sid { get => Get("Sid"); set => this["Sid"] = value; }

        public string ServiceName { get => Get("Service Name"); set => this["Service Name"] = value; }

        /// <summary>
        /// Oracle's listener port, 1521 when not given.
        /// </summary>
        public int Port { get => int.TryParse(Get("Port"), out int port) ? port : 1521; set => this["Port"] = value; }

        /// <summary>
        /// Direct: Server is a host reached on Port with Sid or ServiceName; otherwise a TNS alias.
        /// </summary>
        public bool Direct { get => bool.TryParse(Get("Direct"), out bool direct) && direct; set => this["Direct"] = value; }

        public string UserId { get => Get("User Id"); set => this["User Id"] = value; }

        public string Password { get => Get("Password"); set => this["Password"] = value; }

        public string Home { get => Get("Home"); set => this["Home"] = value; }

        public OracleConnectMode ConnectMode
        {
            get => Enum.TryParse(Get("Connect Mode"), true, out OracleConnectMode mode) ? mode : OracleConnectMode.Default;
            set => this["Connect Mode"] = value.ToString();
        }

        private string Get(string key) => TryGetValue(key, out object value) ? Convert.ToString(value) : string.Empty;
    }
}

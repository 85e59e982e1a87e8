// Stands in for Devart.Data.Oracle's OracleConnection (the provider can't be had, nor an Oracle
// server). The server is a plain stand-in: the SQLite database file that Server names, attached
// again as SYS and PUBLIC so that sys.all_objects and "PUBLIC".dual resolve; the Oracle functions
// that the code's SQL calls are registered as SQLite functions (OracleFunctions). The user logged
// on must be one of the database's ALL_USERS; LIKE compares case; its version is V$VERSION's banner. The session's
// statistics (V$MYSTAT, a row for each of V$STATNAME's) count its commands: 'execute count' and
// 'parse count (total)' each, 'opened cursors cumulative' each that returns rows. Homes are the
// machine's Oracle homes (OracleHomeCollection); ClientVersion is the oci.dll version of one.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Devart.Data.Oracle
{
    public class OracleConnection : DbConnection
    {
        private SqliteConnection _connection;
        private string _database;

        static OracleConnection()
        {
            OracleFunctions.Register();
        }

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        /// <summary>
        /// The current schema: the user logged on, until ChangeDatabase.
        /// </summary>
        public override string Database => _database;

        public override string DataSource => new OracleConnectionStringBuilder(ConnectionString).Server;

        public override string ServerVersion => Convert.ToString(Execute("SELECT BANNER FROM V$VERSION WHERE BANNER LIKE 'Oracle%'"));

        public override ConnectionState State => _connection == null ? ConnectionState.Closed : ConnectionState.Open;

        /// <summary>
        /// The machine's Oracle homes (OracleHomeCollection), read anew each time.
        /// </summary>
        public static OracleHomeCollection Homes => new OracleHomeCollection();

        /// <summary>
        /// The version of the Oracle client the connection goes through: the file version of the
        /// oci.dll of its Home (the default home when it names none), in the home's bin folder or
        /// the home itself.
        /// </summary>
        public string ClientVersion
        {
            get
            {
                string home = new OracleConnectionStringBuilder(ConnectionString).Home;
                string path = (string.IsNullOrEmpty(home) ? Homes.DefaultHome : Homes[home]).Path;
                string library = System.IO.Path.Combine(path, "bin", "oci.dll");
                return System.Diagnostics.FileVersionInfo.GetVersionInfo(System.IO.File.Exists(library) ? library : System.IO.Path.Combine(path, "oci.dll")).FileVersion;
            }
        }

        internal SqliteConnection Connection => _connection ?? throw new InvalidOperationException("The connection is not open.");

        private System.Collections.Generic.HashSet<string> _lobColumns;

        /// <summary>
        /// The names of the columns that the stand-in's tables declare CLOB or NCLOB: a result column
        /// of such a name is a CLOB (SQLite keeps no declared type through a subquery).
        /// </summary>
        internal System.Collections.Generic.HashSet<string> LobColumns
        {
            get
            {
                if (_lobColumns == null)
                {
                    _lobColumns = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    using (SqliteCommand command = Connection.CreateCommand())
                    {
                        command.CommandText = "SELECT p.name FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table' AND UPPER(p.type) IN ('CLOB', 'NCLOB')";
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                _lobColumns.Add(reader.GetString(0));
                            }
                        }
                    }
                }
                return _lobColumns;
            }
        }

        public override void Open()
        {
            var builder = new OracleConnectionStringBuilder(ConnectionString);
            string user = builder.UserId;
            // Unquoted names are upper case in Oracle.
            user = user.Length > 1 && user.StartsWith("\"") && user.EndsWith("\"") ? user.Substring(1, user.Length - 2) : user.ToUpperInvariant();
            // The stand-in server takes no part in System.Transactions: an ambient transaction (as
            // Mono's WCF client leaves one on its thread) would keep its writes uncommitted.
            _connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = builder.Server, FailIfMissing = true, Enlist = false }.ConnectionString);
            try
            {
                _connection.Open();
                Execute("ATTACH DATABASE :value AS SYS", builder.Server);
                Execute("ATTACH DATABASE :value AS PUBLIC", builder.Server);
                // LIKE compares case, as Oracle's does.
                Execute("PRAGMA case_sensitive_like = ON", null);
                _database = Convert.ToString(Execute("SELECT USERNAME FROM ALL_USERS WHERE USERNAME = :value", user));
                if (string.IsNullOrEmpty(_database))
                    throw new OracleException(1017, "ORA-01017: invalid username/password; logon denied");
                Execute("CREATE TEMP TABLE \"SESSION$USER\" AS SELECT :value USERNAME", _database);
                Execute("CREATE TEMP TABLE \"V$MYSTAT\" AS SELECT 0 SID, \"STATISTIC#\", 0 VALUE FROM V$STATNAME");
                _statistics = true;
            }
            catch (Exception)
            {
                Close();
                throw;
            }
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (_connection == null)
                return;
            _connection.Dispose();
            _connection = null;
            _statistics = false;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        /// <summary>
        /// Sets the current schema. The stand-in keeps the name only: its objects share one namespace.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
            _database = databaseName;
        }

        protected override DbCommand CreateDbCommand() => new OracleCommand { Connection = this };

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Connection.BeginTransaction(isolationLevel);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        private bool _statistics;

        internal void CountStatement(bool cursor)
        {
            if (!_statistics)
                return;
            using (SqliteCommand command = Connection.CreateCommand())
            {
                command.CommandText = "UPDATE \"V$MYSTAT\" SET VALUE = VALUE + 1 WHERE \"STATISTIC#\" IN (SELECT \"STATISTIC#\" FROM V$STATNAME WHERE NAME IN ('execute count', 'parse count (total)', :cursor))";
                command.Parameters.Add(new SqliteParameter("cursor", cursor ? "opened cursors cumulative" : null));
                command.ExecuteNonQuery();
            }
        }

        private object Execute(string sql, string value = null)
        {
            using (var command = new OracleCommand(sql) { Connection = this })
            {
                if (value != null)
                    command.Parameters.Add(new OracleParameter("value", value));
                return command.ExecuteScalar();
            }
        }
    }
}

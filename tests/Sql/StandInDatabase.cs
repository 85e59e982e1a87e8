/*
 * Base class for tests that need a database. Each instance gets its own temporary folder holding a
 * SQLite file, built from OracleDictionary.sql next to the test binaries plus seed rows, and only
 * then initializes the shell as Standalone. Query reads that file directly, outside the shell, so
 * tests can check what a run wrote. Dispose runs the base cleanup and then deletes the whole
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Devart.Shell;
using Devart.SytaTor;
using Mono.Data.Sqlite;

namespace SytaTor.Tests.Sql
{
    /// <summary>
    /// A stand-in server (the stubs' dictionary script, user HR, a DEPT table with two rows) in a
    /// folder of its own, where the user's connections are kept too.
    /// </summary>
    public abstract class StandInDatabase : IsolatedSettings
    {
        /// <summary>
        /// A GUID in "N" format, 32 hex digits with no hyphens, makes the folder unique for each
        /// test instance, so no two tests share a database.
        /// </summary>
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "sytator-" + Guid.NewGuid().ToString("N"));

        protected StandInDatabase()
        {
            Directory.CreateDirectory(Dir);
            File = Path.Combine(Dir, "server.db");
            // The dictionary script and the seed statements go to Query as a single command text;
            // they return no rows.
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OracleDictionary.sql")) + @"
                INSERT INTO V$VERSION VALUES ('Oracle Database 19c Enterprise Edition Release 19.0.0.0.0 - Production');
                INSERT INTO ALL_USERS VALUES ('HR');
                CREATE TABLE DEPT (DEPTNO NUMBER, DNAME VARCHAR2(14));
                INSERT INTO DEPT VALUES (10, 'ACCOUNTING'), (20, 'RESEARCH');");
            // Initialized after the database file exists.
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
        }

        protected string File { get; }

        /// <summary>
        /// Tests that need a refused login build their own string with "User Id=nobody".
        /// </summary>
        protected string ConnectionString => $"Server={File};User Id=hr";

        public override void Dispose()
        {
            base.Dispose();
            // Deleted recursively, after base.Dispose, together with the database and any scripts
            // written there.
            Directory.Delete(Dir, true);
        }

        /// <summary>
        /// Each call creates a new connection named "hr" on the Oracle provider.
        /// </summary>
        protected IDataConnection Connect() => ServiceManager.GetService<IDataConnectionService>().CreateConnection(
            new DataConnectionModel { Name = "hr", Provider = Constants.OracleProviderId, ConnectionString = ConnectionString }, false);

        /// <summary>
        /// The rows of sql, read straight from the database file (or another one), each as "value|value".
        /// </summary>
        protected List<string> Query(string sql, string file = null)
        {
            var rows = new List<string>();
            using (var connection = new SqliteConnection("Data Source=" + (file ?? File)))
            using (SqliteCommand command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        // Values are joined with "|", so the row (10, 'ACCOUNTING') reads
                        // "10|ACCOUNTING"; a NULL prints as empty text.
                        rows.Add(string.Join("|", values));
                    }
                }
            }
            return rows;
        }

        protected string WriteScript(string text)
        {
            // The path is always the same, so each call overwrites the last script, and error
            // messages name it "script.sql".
            string path = Path.Combine(Dir, "script.sql");
            System.IO.File.WriteAllText(path, text);
            return path;
        }
    }
}

// Stands in for Devart.Data.Oracle's OraclePipe (the provider can't be had, nor DBMS_PIPE): a pipe
// is kept in the stand-in database as its messages in the order sent (a table "DBMS_PIPE$", made on
// first use), so a message sent on one connection is received on any other to the database. Send
// puts a message at the end of PipeName's; Receive takes the first, waiting for one up to
// ReceiveTimeout seconds, and gives its items (none when none came). The stand-in's pipes are never
// full: a send doesn't wait, whatever SendTimeout.
using System;
using System.Diagnostics;
using System.Threading;

namespace Devart.Data.Oracle
{
    public class OraclePipe : IDisposable
    {
        public OracleConnection Connection { get; set; }

        public string PipeName { get; set; } = string.Empty;

        public int ReceiveTimeout { get; set; }

        public int SendTimeout { get; set; }

        public void Send(OraclePipeMessage message)
        {
            using (OracleCommand command = CreateCommand("INSERT INTO \"DBMS_PIPE$\" (NAME, MESSAGE) VALUES (:name, :message)"))
            {
                command.Parameters.Add(new OracleParameter("name", PipeName));
                command.Parameters.Add(new OracleParameter("message", message.ToString()));
                command.ExecuteNonQuery();
            }
        }

        public OraclePipeMessageCollection Receive()
        {
            var messages = new OraclePipeMessageCollection();
            Stopwatch waited = Stopwatch.StartNew();
            while (true)
            {
                object id = null;
                string text = null;
                using (OracleCommand command = CreateCommand("SELECT ID, MESSAGE FROM \"DBMS_PIPE$\" WHERE NAME = :name ORDER BY ID"))
                {
                    command.Parameters.Add(new OracleParameter("name", PipeName));
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            id = reader.GetValue(0);
                            text = reader.IsDBNull(1) ? null : reader.GetString(1);
                        }
                    }
                }
                if (id != null)
                {
                    using (OracleCommand command = CreateCommand("DELETE FROM \"DBMS_PIPE$\" WHERE ID = :id"))
                    {
                        command.Parameters.Add(new OracleParameter("id", id));
                        command.ExecuteNonQuery();
                    }
                    messages.Add(new OraclePipeMessage(text, OracleDbType.VarChar));
                    return messages;
                }
                if (waited.Elapsed.TotalSeconds >= ReceiveTimeout)
                    return messages;
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
        }

        private OracleCommand CreateCommand(string sql)
        {
            using (var create = new OracleCommand("CREATE TABLE IF NOT EXISTS \"DBMS_PIPE$\" (ID INTEGER PRIMARY KEY AUTOINCREMENT, NAME VARCHAR2(128), MESSAGE VARCHAR2(4000))") { Connection = Connection })
                create.ExecuteNonQuery();
            return new OracleCommand(sql) { Connection = Connection };
        }
    }
}

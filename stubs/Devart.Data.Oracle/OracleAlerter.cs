// Stands in for Devart.Data.Oracle's OracleAlerter (the provider can't be had, nor DBMS_ALERT): the
// alerts are kept in the stand-in database, in a table of registrations ("DBMS_ALERT$": a row for
// each alerter and alert name it waits for, with the last message signalled to it), made on first
// use. An alerter registers for AlertName when it first waits for it; Signal gives the message to
// every alerter registered for the name (on any connection to the database), and WaitAlert takes
// its own: as with DBMS_ALERT, a second signal before the wait replaces the first. Names are upper
// case. Timeout is how long (seconds) WaitAlert waits for an alert, looking each Interval seconds
// (a tenth of a second for 0); Active is true while it waits. Dispose removes the registrations.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Devart.Data.Oracle
{
    public class OracleAlerter : IDisposable
    {
        private readonly string _session = Guid.NewGuid().ToString("N");
        private readonly HashSet<string> _registered = new HashSet<string>();

        public OracleConnection Connection { get; set; }

        public string AlertName { get; set; } = string.Empty;

        public int Timeout { get; set; }

        public int Interval { get; set; }

        public bool Active { get; private set; }

        public void Signal(string message)
        {
            Execute("UPDATE \"DBMS_ALERT$\" SET MESSAGE = :message, SIGNALED = 1 WHERE NAME = :name",
                new OracleParameter("message", message), new OracleParameter("name", AlertName.ToUpperInvariant()));
        }

        /// <summary>
        /// The alert signalled to this alerter for AlertName since its last wait, or null when none
        /// comes within Timeout.
        /// </summary>
        public OracleAlert WaitAlert()
        {
            string name = AlertName.ToUpperInvariant();
            var session = new OracleParameter("session", _session);
            var nameParameter = new OracleParameter("name", name);
            if (!_registered.Contains(name))
            {
                Execute("INSERT INTO \"DBMS_ALERT$\" (SESSION_ID, NAME, SIGNALED) VALUES (:session, :name, 0)", session, nameParameter);
                _registered.Add(name);
            }
            Active = true;
            try
            {
                Stopwatch waited = Stopwatch.StartNew();
                while (true)
                {
                    using (var command = new OracleCommand("SELECT MESSAGE FROM \"DBMS_ALERT$\" WHERE SESSION_ID = :session AND NAME = :name AND SIGNALED = 1") { Connection = Connection })
                    {
                        command.Parameters.Add(new OracleParameter("session", _session));
                        command.Parameters.Add(new OracleParameter("name", name));
                        using (OracleDataReader reader = (OracleDataReader)command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                string message = reader.IsDBNull(0) ? null : reader.GetString(0);
                                reader.Close();
                                Execute("UPDATE \"DBMS_ALERT$\" SET MESSAGE = NULL, SIGNALED = 0 WHERE SESSION_ID = :session AND NAME = :name", session, nameParameter);
                                return new OracleAlert(AlertName, message);
                            }
                        }
                    }
                    if (waited.Elapsed.TotalSeconds >= Timeout)
                        return null;
                    Thread.Sleep(Interval > 0 ? Interval * 1000 : 100);
                }
            }
            finally
            {
                Active = false;
            }
        }

        public void Dispose()
        {
            if (Connection != null && Connection.State == System.Data.ConnectionState.Open && _registered.Count > 0)
                Execute("DELETE FROM \"DBMS_ALERT$\" WHERE SESSION_ID = :session", new OracleParameter("session", _session));
            _registered.Clear();
        }

        private void Execute(string sql, params OracleParameter[] parameters)
        {
            using (var create = new OracleCommand("CREATE TABLE IF NOT EXISTS \"DBMS_ALERT$\" (SESSION_ID VARCHAR2(32), NAME VARCHAR2(30), MESSAGE VARCHAR2(1800), SIGNALED NUMBER)") { Connection = Connection })
                create.ExecuteNonQuery();
            using (var command = new OracleCommand(sql) { Connection = Connection })
            {
                foreach (OracleParameter parameter in parameters)
                    command.Parameters.Add(new OracleParameter(parameter.ParameterName, parameter.Value));
                command.ExecuteNonQuery();
            }
        }
    }
}

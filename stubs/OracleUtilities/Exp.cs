// exp: writes the tables that its mode names to the dump file (FILE, expdat.dmp by default), their
// columns and, unless ROWS=N or the mode is transportable tablespaces, their rows (QUERY is the
// rows' WHERE clause). Modes: TABLES (names, OWNER.NAME for another owner's), OWNER (users), FULL=Y
// (every user's), TRANSPORT_TABLESPACE=Y with TABLESPACES (the tables ALL_TABLES has in them). A
// user's tables are those ALL_TABLES or ALL_OBJECTS lists. The stand-in keeps no indexes, grants,
// triggers or constraints, so those options export nothing; a table that does not exist is a warning.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using Devart.Data.Oracle;

namespace OracleUtilities
{
    internal class Exp
    {
        private readonly Parameters parameters;
        private readonly Log log;
        private bool warnings;

        public Exp(Parameters parameters, Log log)
        {
            this.parameters = parameters;
            this.log = log;
        }

        public int Run()
        {
            OracleConnection connection;
            try
            {
                connection = Logon.Connect(parameters.Get("USERID"));
            }
            catch (DbException e)
            {
                return Fail("EXP-00056: ORACLE error " + ((e as OracleException)?.Code ?? 0) + " encountered", e.Message);
            }
            using (connection)
            {
                try
                {
                    log.WriteLine("Connected to: " + connection.ServerVersion);
                    string file = parameters.Get("FILE") ?? "expdat.dmp";
                    // Real exp writes a binary dump that only imp reads; here the file is UTF-8
                    // text, made of the lines built by Dump.Line.
                    using (var dump = new StreamWriter(file, false, new UTF8Encoding(false)))
                    {
                        Export(connection, dump);
                    }
                }
                catch (Exception e) when (e is DbException || e is IOException || e is UnauthorizedAccessException)
                {
                    return Fail("EXP-00008: ORACLE error encountered", e.Message);
                }
            }
            log.WriteLine("Export terminated successfully " + (warnings ? "with" : "without") + " warnings.");
            return warnings ? 3 : 0;
        }

        private void Export(OracleConnection connection, StreamWriter dump)
        {
            bool transport = parameters.IsSet("TRANSPORT_TABLESPACE", false);
            bool rows = parameters.IsSet("ROWS", true) && !transport;
            // Real exp rejects QUERY outside table mode; here it is also applied to every table in
            // FULL and OWNER exports.
            string query = parameters.Get("QUERY");
            dump.WriteLine(Dump.Line(Dump.Header, "V19.00.00", transport ? "TRANSPORT_TABLESPACE" : "CONVENTIONAL"));
            if (parameters.IsSet("FULL", false))
            {
                log.WriteLine("About to export the entire database ...");
                foreach (string user in List(connection, "SELECT USERNAME FROM ALL_USERS ORDER BY USERNAME"))
                    ExportUser(connection, dump, user, rows, query);
            }
            else if (transport)
            {
                // Real exp refuses a tablespace that is not read only; here its tables'
                // definitions are written whatever its state.
                foreach (string tablespace in parameters.GetList("TABLESPACES"))
                {
                    log.WriteLine("For tablespace " + tablespace + " ...");
                    log.WriteLine(". exporting table definitions");
                    foreach (string row in List(connection, "SELECT OWNER || '.' || TABLE_NAME FROM ALL_TABLES WHERE TABLESPACE_NAME = :p0 ORDER BY OWNER, TABLE_NAME", tablespace))
                    {
                        string[] name = row.Split(new[] { '.' }, 2);
                        ExportTable(connection, dump, name[0], name[1], false, null);
                    }
                }
            }
            else if (parameters.Get("OWNER") != null)
            {
                log.WriteLine("About to export specified users ...");
                foreach (string user in parameters.GetList("OWNER"))
                    ExportUser(connection, dump, Logon.Split(user, null).Name, rows, query);
            }
            else
            {
                log.WriteLine("About to export specified tables via Conventional Path ...");
                foreach (string table in parameters.GetList("TABLES"))
                {
                    var (owner, name) = Logon.Split(table, connection.Database);
                    if (!ExportTable(connection, dump, owner, name, rows, query))
                    {
                        log.WriteLine("EXP-00011: " + owner + "." + name + " does not exist");
                        warnings = true;
                    }
                }
            }
        }

        private void ExportUser(OracleConnection connection, StreamWriter dump, string user, bool rows, string query)
        {
            log.WriteLine(". about to export " + user + "'s tables via Conventional Path ...");
            foreach (string table in List(connection, "SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER = :p0 UNION SELECT OBJECT_NAME FROM ALL_OBJECTS WHERE OWNER = :p0 AND OBJECT_TYPE = 'TABLE' ORDER BY 1", user))
                ExportTable(connection, dump, user, table, rows, query);
        }

        /// <summary>
        /// False when there is no such table.
        /// </summary>
        private bool ExportTable(OracleConnection connection, StreamWriter dump, string owner, string name, bool rows, string query)
        {
            // The stand-in server's tables are one namespace: a table is read by its name alone.
            string sql = "SELECT * FROM " + Logon.Quote(name) + (rows ? (string.IsNullOrEmpty(query) ? string.Empty : " " + query) : " WHERE 1 = 0");
            OracleDataReader reader;
            var command = new OracleCommand(sql) { Connection = connection };
            try
            {
                reader = (OracleDataReader)command.ExecuteReader();
            }
            catch (OracleException) when (!Exists(connection, name))
            {
                command.Dispose();
                return false;
            }
            using (command)
            using (reader)
            {
                dump.WriteLine(Dump.Line("TABLE", owner, name));
                for (int i = 0; i < reader.FieldCount; i++)
                    dump.WriteLine(Dump.Line("COLUMN", reader.GetName(i), reader.GetDataTypeName(i) ?? string.Empty));
                int count = 0;
                var values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    var fields = new string[values.Length + 1];
                    fields[0] = "ROW";
                    for (int i = 0; i < values.Length; i++)
                        fields[i + 1] = Dump.Encode(values[i] is OracleLob lob ? (lob.IsNull ? null : lob.ToString()) : values[i]);
                    dump.WriteLine(Dump.Line(fields));
                    count++;
                }
                log.WriteLine(". . exporting table " + name.PadLeft(30) + (rows ? count.ToString().PadLeft(10) + " rows exported" : string.Empty));
            }
            return true;
        }

        private static bool Exists(OracleConnection connection, string name)
        {
            try
            {
                using (var command = new OracleCommand("SELECT * FROM " + Logon.Quote(name) + " WHERE 1 = 0") { Connection = connection })
                    command.ExecuteNonQuery();
                return true;
            }
            catch (OracleException)
            {
                return false;
            }
        }

        private static List<string> List(OracleConnection connection, string sql, string value = null)
        {
            var items = new List<string>();
            using (var command = new OracleCommand(sql) { Connection = connection })
            {
                if (value != null)
                    command.Parameters.Add(new OracleParameter("p0", value));
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        items.Add(reader.GetString(0));
                }
            }
            return items;
        }

        private int Fail(params string[] messages)
        {
            foreach (string message in messages)
                log.WriteLine(message);
            log.WriteLine("EXP-00000: Export terminated unsuccessfully");
            return 1;
        }
    }
}

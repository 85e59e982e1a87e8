// imp: loads the tables of the dump file (FILE, expdat.dmp by default) that its mode takes: FULL=Y
// (all), TABLES (by name), FROMUSER (the users' tables; TOUSER, a user each, the users they go to),
// TRANSPORT_TABLESPACE=Y (a transportable dump's tables, of the TTS_OWNERS users when given). A table
// missing is created with the dump's columns; one that exists is filled only with IGNORE=Y (else
// IMP-00015, a warning). Rows are inserted unless ROWS=N (a row the table refuses is rejected with
// IMP-00019, a warning), committed after each table (with COMMIT=Y,
// after each array of 100 rows). SHOW=Y only lists the statements; INDEXFILE writes them to that file
// (as REM lines) and imports nothing. The stand-in's tables are one namespace: a table goes in by its
// name alone, whoever its owner.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using Devart.Data.Oracle;

namespace OracleUtilities
{
    internal class Imp
    {
        private const int ArraySize = 100;

        private readonly Parameters parameters;
        private readonly Log log;
        private bool warnings;

        public Imp(Parameters parameters, Log log)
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
                return Fail("IMP-00058: ORACLE error " + ((e as OracleException)?.Code ?? 0) + " encountered", e.Message);
            }
            using (connection)
            {
                log.WriteLine("Connected to: " + connection.ServerVersion);
                string file = parameters.Get("FILE") ?? "expdat.dmp";
                if (!File.Exists(file))
                    return Fail("IMP-00002: failed to open " + file + " for read");
                List<Table> tables = Read(file);
                if (tables == null)
                    return Fail("IMP-00010: not a valid export file, header failed verification");
                log.WriteLine(string.Empty);
                // The version and path printed here are always the same, whatever the dump holds,
                // unlike Oracle's imp, which reports those of the export that wrote the file.
                log.WriteLine("Export file created by EXPORT:V19.00.00 via conventional path");
                try
                {
                    if (!Import(connection, tables))
                        return Fail("IMP-00031: Must specify FULL=Y or provide FROMUSER/TOUSER or TABLES arguments");
                }
                catch (Exception e) when (e is DbException || e is IOException || e is UnauthorizedAccessException)
                {
                    return Fail("IMP-00003: ORACLE error encountered", e.Message);
                }
            }
            log.WriteLine("Import terminated successfully " + (warnings ? "with" : "without") + " warnings.");
            return warnings ? 3 : 0;
        }

        /// <summary>
        /// False when the parameters name no tables to import.
        /// </summary>
        private bool Import(OracleConnection connection, List<Table> tables)
        {
            bool full = parameters.IsSet("FULL", false);
            bool transport = parameters.IsSet("TRANSPORT_TABLESPACE", false);
            List<string> fromUsers = parameters.GetList("FROMUSER").Select(u => Logon.Split(u, null).Name).ToList();
            List<string> toUsers = parameters.GetList("TOUSER").Select(u => Logon.Split(u, null).Name).ToList();
            List<string> names = parameters.GetList("TABLES").Select(t => Logon.Split(t, null).Name).ToList();
            List<string> owners = parameters.GetList("TTS_OWNERS").Select(u => Logon.Split(u, null).Name).ToList();
            if (!full && !transport && fromUsers.Count == 0 && names.Count == 0)
                return false;

            bool show = parameters.IsSet("SHOW", false);
            string indexFile = parameters.Get("INDEXFILE");
            using (StreamWriter index = string.IsNullOrEmpty(indexFile) ? null : new StreamWriter(indexFile, false))
            {
                string importing = null;
                foreach (Table table in tables)
                {
                    int from = fromUsers.IndexOf(table.Owner);
                    if ((fromUsers.Count > 0 && from < 0) || (names.Count > 0 && !names.Contains(table.Name)) || (transport && owners.Count > 0 && !owners.Contains(table.Owner)))
                        continue;
                    string toUser = from >= 0 && from < toUsers.Count ? toUsers[from] : full && toUsers.Count > 0 ? toUsers[0] : table.Owner;
                    if (importing != table.Owner + "." + toUser)
                    {
                        importing = table.Owner + "." + toUser;
                        log.WriteLine(". importing " + table.Owner + "'s objects into " + toUser);
                    }
                    names.Remove(table.Name);
                    if (index != null)
                        index.WriteLine("REM  " + table.CreateStatement + " ;");
                    else if (show)
                        log.WriteLine(" \"" + table.CreateStatement + "\"");
                    else
                        ImportTable(connection, table);
                }
            }
            foreach (string name in names)
            {
                log.WriteLine("IMP-00033: Warning: Table \"" + name + "\" not found in export file");
                warnings = true;
            }
            return true;
        }

        private void ImportTable(OracleConnection connection, Table table)
        {
            if (Exists(connection, table.Name))
            {
                if (!parameters.IsSet("IGNORE", false))
                {
                    log.WriteLine("IMP-00015: following statement failed because the object already exists:");
                    log.WriteLine(" \"" + table.CreateStatement + "\"");
                    warnings = true;
                    return;
                }
            }
            else
            {
                Execute(connection, table.CreateStatement);
            }
            if (!parameters.IsSet("ROWS", true))
            {
                log.WriteLine(". . importing table " + Logon.Quote(table.Name).PadLeft(32));
                return;
            }
            bool commitArrays = parameters.IsSet("COMMIT", false);
            string insert = "INSERT INTO " + Logon.Quote(table.Name) + " (" + string.Join(", ", table.Columns.Select(c => Logon.Quote(c.Name)))
                + ") VALUES (" + string.Join(", ", table.Columns.Select((c, i) => ":p" + i)) + ")";
            int imported = 0;
            Execute(connection, "BEGIN");
            try
            {
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    using (var command = new OracleCommand(insert) { Connection = connection })
                    {
                        for (int i = 0; i < table.Columns.Count; i++)
                            command.Parameters.Add(new OracleParameter("p" + i, table.Rows[row][i]));
                        try
                        {
                            command.ExecuteNonQuery();
                            imported++;
                        }
                        catch (OracleException e)
                        {
                            // A row the table refuses (a key it already holds, ...) is left out.
                            log.WriteLine("IMP-00019: row rejected due to ORACLE error " + e.Code);
                            log.WriteLine("IMP-00003: ORACLE error " + e.Code + " encountered");
                            log.WriteLine(e.Message);
                            warnings = true;
                        }
                    }
                    // Here COMMIT=Y commits every 100 rows, whatever BUFFER is set to, unlike
                    // Oracle's imp, where BUFFER sets the size of each array insert.
                    if (commitArrays && (row + 1) % ArraySize == 0)
                    {
                        Execute(connection, "COMMIT");
                        Execute(connection, "BEGIN");
                    }
                }
                Execute(connection, "COMMIT");
            }
            catch (DbException)
            {
                Execute(connection, "ROLLBACK");
                throw;
            }
            log.WriteLine(". . importing table " + Logon.Quote(table.Name).PadLeft(32) + imported.ToString().PadLeft(10) + " rows imported");
        }

        private static bool Exists(OracleConnection connection, string name)
        {
            try
            {
                Execute(connection, "SELECT * FROM " + Logon.Quote(name) + " WHERE 1 = 0");
                return true;
            }
            catch (OracleException)
            {
                return false;
            }
        }

        private static void Execute(OracleConnection connection, string sql)
        {
            using (var command = new OracleCommand(sql) { Connection = connection })
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// The dump's tables; null when the file is not a dump.
        /// </summary>
        private static List<Table> Read(string file)
        {
            var tables = new List<Table>();
            using (var reader = new StreamReader(file, Encoding.UTF8))
            {
                // The dump is read as UTF-8 text lines: a header line, then TABLE, COLUMN and ROW
                // lines. Oracle's exp writes binary files instead.
                string line = reader.ReadLine();
                if (line == null || Dump.Fields(line)[0] != Dump.Header)
                    return null;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] fields = Dump.Fields(line);
                    switch (fields[0])
                    {
                        case "TABLE":
                            tables.Add(new Table(fields[1], fields[2]));
                            break;
                        case "COLUMN":
                            tables[tables.Count - 1].Columns.Add((fields[1], fields[2]));
                            break;
                        case "ROW":
                            tables[tables.Count - 1].Rows.Add(fields.Skip(1).Select(Dump.Decode).ToArray());
                            break;
                    }
                }
            }
            return tables;
        }

        private int Fail(params string[] messages)
        {
            foreach (string message in messages)
                log.WriteLine(message);
            log.WriteLine("IMP-00000: Import terminated unsuccessfully");
            return 1;
        }

        private class Table
        {
            public Table(string owner, string name)
            {
                Owner = owner;
                Name = name;
            }

            public string Owner { get; }

            public string Name { get; }

            public List<(string Name, string Type)> Columns { get; } = new List<(string Name, string Type)>();

            public List<object[]> Rows { get; } = new List<object[]>();

            public string CreateStatement => "CREATE TABLE " + Logon.Quote(Name) + " ("
                + string.Join(", ", Columns.Select(c => Logon.Quote(c.Name) + (c.Type.Length > 0 ? " " + c.Type : string.Empty))) + ")";
        }
    }
}

// Stands in for the Oracle server's DDL of what SQLite has not, as a schema script holds it: a name
// in a schema (HR.DEPT, "HR"."DEPT") names the table of the stand-in's one namespace; a date as
// TO_DATE('yyyy-mm-dd hh:mi:ss', 'YYYY-MM-DD HH24:MI:SS') is its text, HEXTORAW('…') bytes; CREATE
// TABLE's Oracle-only spellings ((30 CHAR), TIMESTAMP(6) WITH TIME ZONE, NUMBER(*,0), the
// TABLESPACE clause) are SQLite's; CREATE OR REPLACE VIEW makes the view anew. The objects SQLite
// has no kind of go to the dictionary, as the server keeps them: CREATE SEQUENCE to ALL_SEQUENCES,
// CREATE SYNONYM to ALL_SYNONYMS, stored code (CREATE [OR REPLACE] PROCEDURE, FUNCTION, PACKAGE
// [BODY], TRIGGER, TYPE [BODY]) to ALL_SOURCE, each with its ALL_OBJECTS row; their DROP takes
// them out. ALTER TABLE … ADD CONSTRAINT makes the table again with the constraint (its rows,
// indexes and triggers kept); ENABLE and DISABLE CONSTRAINT set ALL_CONSTRAINTS' STATUS (SQLite
// checks no foreign keys); ENABLE and DISABLE ALL TRIGGERS set the table's ALL_TRIGGERS STATUS (the
// stand-in's triggers are dictionary rows, never run); ALTER SESSION SET CURRENT_SCHEMA changes
// the current schema; ALTER TABLESPACE sets DBA_TABLESPACES' STATUS. A name without its schema
// is the current schema's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Devart.Data.Oracle
{
    internal static class OracleSchemaStatements
    {
        private const string Name = @"(?:""[^""]+""|[A-Za-z_][\w$#]*)";
        private const string QualifiedName = "(?:(?<owner>" + Name + @")\s*\.\s*)?(?<name>" + Name + ")";

        private static readonly Regex Literals = new Regex(@"'(?:[^']|'')*'|--[^\n]*|/\*[\s\S]*?\*/");
        private static readonly Regex Code = new Regex(@"^\s*CREATE\s+(?<replace>OR\s+REPLACE\s+)?(?:(?:NON)?EDITIONABLE\s+)?(?<type>PROCEDURE|FUNCTION|PACKAGE\s+BODY|PACKAGE|TRIGGER|TYPE\s+BODY|TYPE)\s+"
            + QualifiedName, RegexOptions.IgnoreCase);
        private static readonly Regex Sequence = new Regex(@"^\s*CREATE\s+SEQUENCE\s+" + QualifiedName + @"(?<options>[\s\S]*?)\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex Synonym = new Regex(@"^\s*CREATE\s+(?<replace>OR\s+REPLACE\s+)?(?<public>PUBLIC\s+)?SYNONYM\s+" + QualifiedName
            + @"\s+FOR\s+(?:(?<tableOwner>" + Name + @")\s*\.\s*)?(?<table>" + Name + @")(?:@(?<link>[\w.$#]+))?\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex Drop = new Regex(@"^\s*DROP\s+(?<type>PROCEDURE|FUNCTION|PACKAGE\s+BODY|PACKAGE|TRIGGER|TYPE\s+BODY|TYPE|SEQUENCE|(?:PUBLIC\s+)?SYNONYM)\s+"
            + QualifiedName + @"(?:\s+FORCE)?\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex AddConstraint = new Regex(@"^\s*ALTER\s+TABLE\s+" + QualifiedName + @"\s+ADD\s+(?<constraint>(?:CONSTRAINT\s+" + Name
            + @"\s+)?(?:PRIMARY\s+KEY|UNIQUE|CHECK|FOREIGN\s+KEY)[\s\S]*?)(?:\s+(?:ENABLE|DISABLE)(?:\s+(?:VALIDATE|NOVALIDATE))?)?\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex ConstraintState = new Regex(@"^\s*ALTER\s+TABLE\s+" + QualifiedName + @"\s+(?<state>ENABLE|DISABLE)(?:\s+(?:VALIDATE|NOVALIDATE))?\s+CONSTRAINT\s+(?<constraint>"
            + Name + @")\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex TriggersState = new Regex(@"^\s*ALTER\s+TABLE\s+" + QualifiedName + @"\s+(?<state>ENABLE|DISABLE)\s+ALL\s+TRIGGERS\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex CurrentSchema = new Regex(@"^\s*ALTER\s+SESSION\s+SET\s+CURRENT_SCHEMA\s*=\s*(?<name>" + Name + @")\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex Tablespace = new Regex(@"^\s*ALTER\s+TABLESPACE\s+(?<name>" + Name + @")\s+(?<status>ONLINE|OFFLINE|READ\s+ONLY|READ\s+WRITE)\b[^;]*;?\s*$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Whether the statement is one the stand-in runs itself (Run), not SQLite.
        /// </summary>
        public static bool IsStatement(string sql) => Code.IsMatch(sql) || Sequence.IsMatch(sql) || Synonym.IsMatch(sql) || Drop.IsMatch(sql)
            || AddConstraint.IsMatch(sql) || ConstraintState.IsMatch(sql) || TriggersState.IsMatch(sql) || CurrentSchema.IsMatch(sql) || Tablespace.IsMatch(sql);

        /// <summary>
        /// The statement as SQLite takes it: schema names of ALL_USERS' users (not of the attached
        /// SYS and PUBLIC) left out of qualified names, dates and bytes as the stand-in keeps them,
        /// CREATE TABLE's and CREATE INDEX's Oracle-only
        /// spellings made SQLite's, CREATE OR REPLACE VIEW as DROP VIEW IF EXISTS and CREATE VIEW.
        /// </summary>
        public static string Translate(string sql, SqliteConnection connection)
        {
            sql = Unqualify(sql, connection);
            // The stand-in keeps dates as their text, and bytes as SQLite's.
            sql = Regex.Replace(sql, @"\bTO_DATE\s*\(\s*('\d{4}-\d\d-\d\d \d\d:\d\d:\d\d')\s*,\s*'YYYY-MM-DD HH24:MI:SS'\s*\)", "$1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bHEXTORAW\s*\(\s*'([0-9A-Fa-f]*)'\s*\)", "X'$1'", RegexOptions.IgnoreCase);
            if (Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE\b", RegexOptions.IgnoreCase))
            {
                sql = Regex.Replace(sql, @"\(\s*(\d+)\s+(?:CHAR|BYTE)\s*\)", "($1)", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"\b(TIMESTAMP|DAY|YEAR|SECOND)\s*\(\s*\d+\s*\)", "$1", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"\(\s*\*\s*,", "(38,");
            }
            if (Regex.IsMatch(sql, @"^\s*CREATE\s+(?:UNIQUE\s+|BITMAP\s+)?(?:TABLE|INDEX)\b", RegexOptions.IgnoreCase))
            {
                sql = Regex.Replace(sql, @"\s+TABLESPACE\s+" + Name + @"\s*(;?\s*)$", "$1", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"^(\s*CREATE\s+)BITMAP\s+", "$1", RegexOptions.IgnoreCase);
            }
            Match view = Regex.Match(sql, @"^\s*CREATE\s+OR\s+REPLACE\s+(?:FORCE\s+)?VIEW\s+(?<name>" + Name + ")", RegexOptions.IgnoreCase);
            if (view.Success)
            {
                sql = "DROP VIEW IF EXISTS " + view.Groups["name"].Value + "; " + sql.Substring(0, view.Index) + "CREATE VIEW " + sql.Substring(view.Groups["name"].Index);
            }
            return sql;
        }

        /// <summary>
        /// Runs a statement IsStatement takes, in the connection's current schema.
        /// </summary>
        public static void Run(OracleConnection oracle, string sql)
        {
            SqliteConnection connection = oracle.Connection;
            string schema = oracle.Database;
            Match match;
            if ((match = Code.Match(sql)).Success)
            {
                CreateCode(connection, schema, match, sql);
            }
            else if ((match = Sequence.Match(sql)).Success)
            {
                CreateSequence(connection, schema, match);
            }
            else if ((match = Synonym.Match(sql)).Success)
            {
                string owner = match.Groups["public"].Success ? "PUBLIC" : Owner(match, schema);
                string name = Identifier(match.Groups["name"].Value);
                if (match.Groups["replace"].Success)
                {
                    Remove(connection, owner, name, "SYNONYM");
                }
                Register(connection, owner, name, "SYNONYM");
                Execute(connection, "INSERT INTO ALL_SYNONYMS (OWNER, SYNONYM_NAME, TABLE_OWNER, TABLE_NAME, DB_LINK) VALUES (@p0, @p1, @p2, @p3, @p4)", owner, name,
                    match.Groups["tableOwner"].Success ? Identifier(match.Groups["tableOwner"].Value) : schema, Identifier(match.Groups["table"].Value),
                    match.Groups["link"].Success ? match.Groups["link"].Value.ToUpperInvariant() : null);
            }
            else if ((match = Drop.Match(sql)).Success)
            {
                string type = Regex.Replace(match.Groups["type"].Value.ToUpperInvariant(), @"\s+", " ");
                string owner = type == "PUBLIC SYNONYM" ? "PUBLIC" : Owner(match, schema);
                type = type == "PUBLIC SYNONYM" ? "SYNONYM" : type;
                string name = Identifier(match.Groups["name"].Value);
                if (!Remove(connection, owner, name, type))
                {
                    throw new OracleException(4043, "ORA-04043: object " + owner + "." + name + " does not exist");
                }
                if (type == "PACKAGE" || type == "TYPE")
                {
                    Remove(connection, owner, name, type + " BODY");
                }
            }
            else if ((match = AddConstraint.Match(sql)).Success)
            {
                RebuildTable(connection, Identifier(match.Groups["name"].Value), Unqualify(match.Groups["constraint"].Value, connection));
            }
            else if ((match = ConstraintState.Match(sql)).Success)
            {
                Execute(connection, "UPDATE ALL_CONSTRAINTS SET STATUS = @p0 WHERE OWNER = @p1 AND TABLE_NAME = @p2 AND CONSTRAINT_NAME = @p3",
                    match.Groups["state"].Value.ToUpperInvariant() + "D", Owner(match, schema), Identifier(match.Groups["name"].Value), Identifier(match.Groups["constraint"].Value));
            }
            else if ((match = TriggersState.Match(sql)).Success)
            {
                Execute(connection, "UPDATE ALL_TRIGGERS SET STATUS = @p0 WHERE TABLE_OWNER = @p1 AND TABLE_NAME = @p2",
                    match.Groups["state"].Value.ToUpperInvariant() + "D", Owner(match, schema), Identifier(match.Groups["name"].Value));
            }
            else if ((match = CurrentSchema.Match(sql)).Success)
            {
                string user = Identifier(match.Groups["name"].Value);
                if (Scalar(connection, "SELECT COUNT(*) FROM ALL_USERS WHERE USERNAME = @p0", user) == 0)
                {
                    throw new OracleException(1435, "ORA-01435: user does not exist");
                }
                oracle.ChangeDatabase(user);
            }
            else if ((match = Tablespace.Match(sql)).Success)
            {
                string status = Regex.Replace(match.Groups["status"].Value.ToUpperInvariant(), @"\s+", " ");
                if (Execute(connection, "UPDATE DBA_TABLESPACES SET STATUS = @p0 WHERE TABLESPACE_NAME = @p1", status == "READ WRITE" ? "ONLINE" : status,
                    Identifier(match.Groups["name"].Value)) == 0)
                {
                    throw new OracleException(959, "ORA-00959: tablespace '" + Identifier(match.Groups["name"].Value) + "' does not exist");
                }
            }
        }

        /// <summary>
        /// Stored code: its source, from its type on, its schema left out of its name, line by line
        /// (each with its line break) to ALL_SOURCE; with OR REPLACE in place of what it replaces.
        /// </summary>
        private static void CreateCode(SqliteConnection connection, string schema, Match match, string sql)
        {
            string type = Regex.Replace(match.Groups["type"].Value.ToUpperInvariant(), @"\s+", " ");
            string owner = Owner(match, schema);
            string name = Identifier(match.Groups["name"].Value);
            if (match.Groups["replace"].Success)
            {
                Remove(connection, owner, name, type);
            }
            Register(connection, owner, name, type);
            string source = sql.Substring(match.Groups["type"].Index, match.Groups["name"].Index - match.Groups["type"].Index);
            source = Regex.Replace(source, @"\s*" + Name + @"\s*\.\s*$", " ") + sql.Substring(match.Groups["name"].Index).TrimEnd().TrimEnd('/').TrimEnd();
            // As a script sends it, the source's last line ends with its line break too.
            string[] lines = Regex.Split(source.Replace("\r\n", "\n") + "\n", @"(?<=\n)");
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length > 0)
                {
                    Execute(connection, "INSERT INTO ALL_SOURCE (OWNER, NAME, TYPE, LINE, TEXT) VALUES (@p0, @p1, @p2, @p3, @p4)", owner, name, type, i + 1, lines[i]);
                }
            }
        }

        /// <summary>
        /// A sequence's row in ALL_SEQUENCES: its options, Oracle's defaults for those not given
        /// (an ascending sequence from 1, a descending one from -1; CACHE 20).
        /// </summary>
        private static void CreateSequence(SqliteConnection connection, string schema, Match match)
        {
            string owner = Owner(match, schema);
            string name = Identifier(match.Groups["name"].Value);
            string options = match.Groups["options"].Value;
            decimal? Option(string keyword)
            {
                Match value = Regex.Match(options, @"\b" + keyword + @"\s+(-?\d+)", RegexOptions.IgnoreCase);
                return value.Success ? decimal.Parse(value.Groups[1].Value, CultureInfo.InvariantCulture) : (decimal?)null;
            }
            bool Flag(string keyword) => Regex.IsMatch(options, @"(?<!NO)\b" + keyword + @"\b", RegexOptions.IgnoreCase);
            decimal increment = Option(@"INCREMENT\s+BY") ?? 1;
            decimal min = Option("MINVALUE") ?? (increment > 0 ? 1 : -999999999999999999999999999m);
            decimal max = Option("MAXVALUE") ?? (increment > 0 ? 9999999999999999999999999999m : -1);
            decimal cache = Regex.IsMatch(options, @"\bNOCACHE\b", RegexOptions.IgnoreCase) ? 0 : Option("CACHE") ?? 20;
            Register(connection, owner, name, "SEQUENCE");
            Execute(connection, "INSERT INTO ALL_SEQUENCES (SEQUENCE_OWNER, SEQUENCE_NAME, MIN_VALUE, MAX_VALUE, INCREMENT_BY, CYCLE_FLAG, ORDER_FLAG, CACHE_SIZE, LAST_NUMBER)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", owner, name, min, max, increment, Flag("CYCLE") ? "Y" : "N", Flag("ORDER") ? "Y" : "N", cache,
                Option(@"START\s+WITH") ?? (increment > 0 ? min : max));
        }

        /// <summary>
        /// The table made again with the constraint added: renamed out of the way (the views and
        /// triggers that name it left as they are), made with the constraint, given its rows, its
        /// indexes and triggers made again.
        /// </summary>
        private static void RebuildTable(SqliteConnection connection, string table, string constraint)
        {
            string create = null;
            var dependents = new List<string>();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT type, name, sql FROM main.sqlite_master WHERE tbl_name = @p0 COLLATE NOCASE AND sql IS NOT NULL ORDER BY type = 'table' DESC";
                command.Parameters.AddWithValue("@p0", table);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (reader.GetString(0) == "table")
                        {
                            table = reader.GetString(1);
                            create = reader.GetString(2);
                        }
                        else if (reader.GetString(0) == "index" || reader.GetString(0) == "trigger")
                        {
                            dependents.Add(reader.GetString(2));
                        }
                    }
                }
            }
            if (create == null)
            {
                throw new OracleException(942, "ORA-00942: table or view does not exist");
            }
            string quoted = "\"" + table.Replace("\"", "\"\"") + "\"";
            string old = "\"" + table.Replace("\"", "\"\"") + "$OLD\"";
            int end = create.LastIndexOf(')');
            create = create.Substring(0, end).TrimEnd() + "," + Environment.NewLine + "  " + constraint.Trim() + create.Substring(end);
            Execute(connection, "SAVEPOINT ADD$CONSTRAINT");
            try
            {
                Execute(connection, "PRAGMA legacy_alter_table = ON");
                Execute(connection, "ALTER TABLE " + quoted + " RENAME TO " + old);
                Execute(connection, create);
                Execute(connection, "INSERT INTO " + quoted + " SELECT * FROM " + old);
                Execute(connection, "DROP TABLE " + old);
                foreach (string dependent in dependents)
                {
                    Execute(connection, dependent);
                }
                Execute(connection, "RELEASE ADD$CONSTRAINT");
            }
            catch (SqliteException)
            {
                Execute(connection, "ROLLBACK TO ADD$CONSTRAINT");
                Execute(connection, "RELEASE ADD$CONSTRAINT");
                throw;
            }
            finally
            {
                Execute(connection, "PRAGMA legacy_alter_table = OFF");
            }
        }

        /// <summary>
        /// The qualified names of the statement (outside its strings and comments) without the
        /// schema, when it is a user's of ALL_USERS and not an attached database's.
        /// </summary>
        private static string Unqualify(string sql, SqliteConnection connection)
        {
            var users = new List<string>();
            try
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT USERNAME FROM main.ALL_USERS WHERE UPPER(USERNAME) NOT IN ('SYS', 'PUBLIC', 'MAIN', 'TEMP')";
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            users.Add(reader.GetString(0));
                        }
                    }
                }
            }
            catch (SqliteException)
            {
                // A database that is no stand-in server's (no dictionary) has no schemas.
                return sql;
            }
            if (users.Count == 0)
            {
                return sql;
            }
            var prefix = new Regex(@"(?<![\w$#"".])(?:""(?:" + string.Join("|", users.Select(Regex.Escape)) + @")""|\b(?i:" + string.Join("|", users.Where(u => Regex.IsMatch(u, @"^[A-Z][A-Z0-9_$#]*$")).Select(Regex.Escape).DefaultIfEmpty("(?!)"))
                + @")\b)\s*\.\s*(?=[""A-Za-z_])");
            var text = new System.Text.StringBuilder();
            int start = 0;
            foreach (Match literal in Literals.Matches(sql))
            {
                text.Append(prefix.Replace(sql.Substring(start, literal.Index - start), string.Empty)).Append(literal.Value);
                start = literal.Index + literal.Length;
            }
            return text.Append(prefix.Replace(sql.Substring(start), string.Empty)).ToString();
        }

        /// <summary>
        /// The object's ALL_OBJECTS row; ORA-00955 when the schema has an object of the name (a
        /// package body's, a type body's is its package's, type's).
        /// </summary>
        private static void Register(SqliteConnection connection, string owner, string name, string type)
        {
            bool body = type.EndsWith(" BODY", StringComparison.Ordinal);
            if (Scalar(connection, "SELECT COUNT(*) FROM ALL_OBJECTS WHERE OWNER = @p0 AND OBJECT_NAME = @p1 AND (@p2 IS NULL OR OBJECT_TYPE = @p2)"
                + " AND OBJECT_TYPE NOT IN ('INDEX', 'PACKAGE BODY', 'TYPE BODY')", owner, name, body ? type : null) > 0)
            {
                throw new OracleException(955, "ORA-00955: name is already used by an existing object");
            }
            Execute(connection, "INSERT INTO ALL_OBJECTS (OWNER, OBJECT_NAME, OBJECT_TYPE, STATUS) VALUES (@p0, @p1, @p2, 'VALID')", owner, name, type);
        }

        /// <summary>
        /// Takes the object out of the dictionary (ALL_OBJECTS and its own view); false when it has
        /// no such object.
        /// </summary>
        private static bool Remove(SqliteConnection connection, string owner, string name, string type)
        {
            if (Execute(connection, "DELETE FROM ALL_OBJECTS WHERE OWNER = @p0 AND OBJECT_NAME = @p1 AND OBJECT_TYPE = @p2", owner, name, type) == 0)
            {
                return false;
            }
            if (type == "SEQUENCE")
            {
                Execute(connection, "DELETE FROM ALL_SEQUENCES WHERE SEQUENCE_OWNER = @p0 AND SEQUENCE_NAME = @p1", owner, name);
            }
            else if (type == "SYNONYM")
            {
                Execute(connection, "DELETE FROM ALL_SYNONYMS WHERE OWNER = @p0 AND SYNONYM_NAME = @p1", owner, name);
            }
            else
            {
                Execute(connection, "DELETE FROM ALL_SOURCE WHERE OWNER = @p0 AND NAME = @p1 AND TYPE = @p2", owner, name, type);
            }
            return true;
        }

        private static string Owner(Match match, string schema) => match.Groups["owner"].Success ? Identifier(match.Groups["owner"].Value) : schema;

        /// <summary>
        /// A name as the dictionary keeps it: a quoted one as written, another in upper case.
        /// </summary>
        private static string Identifier(string name) => name.StartsWith("\"") ? name.Trim('"') : name.ToUpperInvariant();

        private static int Execute(SqliteConnection connection, string sql, params object[] values)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i.ToString(CultureInfo.InvariantCulture), values[i] ?? DBNull.Value);
                }
                return command.ExecuteNonQuery();
            }
        }

        private static long Scalar(SqliteConnection connection, string sql, params object[] values)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i.ToString(CultureInfo.InvariantCulture), values[i] ?? DBNull.Value);
                }
                return Convert.ToInt64(command.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }
    }
}

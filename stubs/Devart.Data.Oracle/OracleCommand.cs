// Stands in for Devart.Data.Oracle's OracleCommand: runs its text on the stand-in server (SQLite)
// as it stands, but for spellings that SQLite reads otherwise: names holding # (SERIAL#) are
// quoted, a parenthesized query after UNION [ALL] is read from as a subquery, a parenthesized
// GROUP BY list loses its parentheses, a last "AND ROWNUM <= n" is a LIMIT, and DBMS_METADATA.GET_DDL
// is the text SQLite keeps of the object. What SQLite can't run (Oracle-only syntax, PL/SQL blocks) fails with an
// OracleException carrying SQLite's message. Oracle's :name parameters are SQLite's too; with
// ParameterCheck those the text names and Parameters lacks are bound as NULL (SQLite refuses a text
// with a parameter not supplied); a provider value (OracleNumber, OracleDate, OracleTimeStamp, an
// interval) is bound as its text. A COMMIT or ROLLBACK with no transaction open does nothing, as on
// Oracle. A hierarchical query over one table (START WITH … and CONNECT BY …, in either order, in a
// subquery too) is a recursive one; EXPLAIN PLAN is OracleExplainPlan's, COMMENT ON OracleComments'; the (+) outer joins are
// OracleOuterJoins'; a JOIN's ON condition names the columns of the tables joined so far
// (OracleJoinScopes); USER is the user logged on. A schema's DDL that SQLite has not (qualified
// names, sequences, stored code, ALTER TABLE … ADD CONSTRAINT, …) is OracleSchemaStatements'. A column or alias named as a word SQLite reserves
// (DEFERRABLE, PRIMARY) is quoted; an INTERVAL DAY TO SECOND or YEAR TO MONTH column type is "TEXT DAY TO SECOND" or "TEXT YEAR TO MONTH"; an XMLType's GETCLOBVAL() is its text. Each command counts in the session's statistics (V$MYSTAT).
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Devart.Data.Oracle
{
    public class OracleCommand : DbCommand
    {
        private readonly OracleParameterCollection _parameters = new OracleParameterCollection();
        private SqliteCommand _command;

        public OracleCommand()
        {
        }

        public OracleCommand(string commandText)
        {
            CommandText = commandText;
        }

        public override string CommandText { get; set; }

        public bool ParameterCheck { get; set; }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection { get; set; }

        protected override DbParameterCollection DbParameterCollection => _parameters;

        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Interrupts the running statement, as the server would (sqlite3_interrupt). Mono's
        /// SqliteCommand.Cancel only ends its reader; the interrupt is its connection's internal
        /// SQLite3.Cancel.
        /// </summary>
        public override void Cancel()
        {
            SqliteConnection connection = _command?.Connection;
            object sqlite = connection == null ? null : typeof(SqliteConnection).GetField("_sql", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(connection);
            sqlite?.GetType().GetMethod("Cancel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sqlite, null);
        }

        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery() => Run(command => command.ExecuteNonQuery(), false);

        public override object ExecuteScalar() => Run(command => command.ExecuteScalar(), false);

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new OracleDataReader(Run(command => command.ExecuteReader(behavior), true), ((OracleConnection)DbConnection).LobColumns);

        protected override DbParameter CreateDbParameter() => new OracleParameter();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _command?.Dispose();
            base.Dispose(disposing);
        }

        private static string Translate(string sql, SqliteConnection connection)
        {
            sql = OracleSchemaStatements.Translate(sql, connection);
            sql = OracleOuterJoins.Translate(sql);
            sql = OracleJoinScopes.Translate(sql, table => Columns(connection, table));
            // USER, the user logged on, is the session's (a temporary table of one row); not in strings,
            // quoted names, nor the keyword of ALTER, CREATE and DROP USER.
            string[] parts = Regex.Split(sql, @"('(?:[^']|'')*'|""[^""]*"")");
            for (int i = 0; i < parts.Length; i += 2)
            {
                parts[i] = Regex.Replace(parts[i], @"(?<=\bSELECT\s+|,\s*)USER(?=\s*(,|\bFROM\b))", "(SELECT USERNAME FROM temp.\"SESSION$USER\") AS \"USER\"", RegexOptions.IgnoreCase);
                parts[i] = Regex.Replace(parts[i], @"(?<![\w.""$#])(?<!\b(?:ALTER|CREATE|DROP)\s+)USER(?![\w$#""(])", "(SELECT USERNAME FROM temp.\"SESSION$USER\")", RegexOptions.IgnoreCase);
            }
            sql = string.Concat(parts);
            sql = Regex.Replace(sql, @"(?<![\w""$#])([A-Za-z_][\w$]*#[\w$#]*)", "\"$1\"");
            // A column or alias named as a word SQLite reserves (c.DEFERRABLE, … AS primary) is quoted.
            sql = Regex.Replace(sql, @"(?<=\.|\bAS\s+)(DEFERRABLE|PRIMARY)\b", "\"$1\"", RegexOptions.IgnoreCase);
            // An XMLType's GETCLOBVAL() is its text, which is what the stand-in keeps of it.
            sql = Regex.Replace(sql, @"(?<=\w)\.GETCLOBVAL\(\s*\)", string.Empty, RegexOptions.IgnoreCase);
            // A column declared INTERVAL DAY [(n)] TO SECOND [(n)] or INTERVAL YEAR [(n)] TO MONTH is
            // "TEXT DAY TO SECOND" or "TEXT YEAR TO MONTH" (a name holding INT would make SQLite keep
            // numbers); its values are their text.
            sql = Regex.Replace(sql, @"\bINTERVAL\s+(DAY|YEAR)\s*(?:\(\s*\d+\s*\))?\s+TO\s+(SECOND|MONTH)\s*(?:\(\s*\d+\s*\))?", m => "\"TEXT " + m.Groups[1].Value.ToUpperInvariant() + " TO " + m.Groups[2].Value.ToUpperInvariant() + "\"", RegexOptions.IgnoreCase);
            // DBMS_METADATA.GET_DDL(type, name, owner) is the text the stand-in's table, view, index or
            // trigger was made with.
            sql = Regex.Replace(sql, @"\bDBMS_METADATA\.GET_DDL\s*\(\s*[^,()]+,\s*([^,()]+),\s*[^,()]+\)", "(SELECT sql FROM sqlite_master WHERE name = $1 COLLATE NOCASE)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bGROUP\s+BY\s*\(([^()]*)\)", "GROUP BY $1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\s+AND\s+ROWNUM\s*<=\s*(\d+)\s*$", " LIMIT $1", RegexOptions.IgnoreCase);
            if (Regex.IsMatch(sql, @"\bCONNECT\s+BY\b", RegexOptions.IgnoreCase))
                sql = EachQuery(sql, Hierarchical);
            return Regex.Replace(sql, @"\b(UNION(?:\s+ALL)?)\s*\(\s*SELECT\b", "$1 SELECT * FROM (SELECT", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// A hierarchical query over one table (SELECT … FROM table [alias] [WHERE …] with START
        /// WITH … and CONNECT BY …, in either order) as a recursive one: the rows START WITH picks,
        /// then the rows whose CONNECT BY condition holds with a row already read as PRIOR; WHERE
        /// filters the rows read.
        /// </summary>
        private static string Hierarchical(string sql)
        {
            return Regex.Replace(sql, @"^\s*SELECT\s+(?<columns>[\s\S]+?)\s+FROM\s+(?<table>[^\s,()]+)(?:\s+(?!(?:WHERE|START|CONNECT)\b)(?<alias>\w+))?(?:\s+WHERE\s+(?<where>[\s\S]+?))?"
                    + @"\s+(?:CONNECT\s+BY\s+(?<connect>[\s\S]+?)\s+START\s+WITH\s+(?<start>[\s\S]+?)|START\s+WITH\s+(?<start>[\s\S]+?)\s+CONNECT\s+BY\s+(?<connect>[\s\S]+?))(?<order>\s+ORDER\s+BY\s+[\s\S]+?)?\s*$",
                m =>
                {
                    string table = m.Groups["table"].Value, alias = m.Groups["alias"].Success ? " " + m.Groups["alias"].Value : string.Empty;
                    string qualifier = m.Groups["alias"].Success ? @"(?:\b" + Regex.Escape(m.Groups["alias"].Value) + @"\s*\.\s*)?" : string.Empty;
                    string connect = Regex.Replace(m.Groups["connect"].Value, @"(PRIOR\s+)?" + qualifier + @"\b([A-Za-z_][\w$]*)\b",
                        n => Regex.IsMatch(n.Value, "^(AND|OR|NOT)$", RegexOptions.IgnoreCase) ? n.Value : (n.Groups[1].Success ? "p." : "c.") + n.Groups[2].Value, RegexOptions.IgnoreCase);
                    return "WITH RECURSIVE \"CONNECT$BY\" AS (SELECT * FROM " + table + alias + " WHERE " + m.Groups["start"].Value
                        + " UNION ALL SELECT c.* FROM " + table + " c JOIN \"CONNECT$BY\" p ON " + connect
                        + ") SELECT " + m.Groups["columns"].Value + " FROM \"CONNECT$BY\"" + alias
                        + (m.Groups["where"].Success ? " WHERE " + m.Groups["where"].Value : string.Empty) + m.Groups["order"].Value;
                }, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The text with level applied to each query in parentheses (the innermost first), then to
        /// the whole; strings are left as they are.
        /// </summary>
        private static string EachQuery(string sql, Func<string, string> level)
        {
            var text = new System.Text.StringBuilder();
            var starts = new System.Collections.Generic.Stack<int>();
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    int end = sql.IndexOf('\'', i + 1);
                    while (end >= 0 && end + 1 < sql.Length && sql[end + 1] == '\'')
                        end = sql.IndexOf('\'', end + 2);
                    end = end < 0 ? sql.Length - 1 : end;
                    text.Append(sql, i, end - i + 1);
                    i = end;
                    continue;
                }
                text.Append(c);
                if (c == '(')
                    starts.Push(text.Length);
                else if (c == ')' && starts.Count > 0)
                {
                    int start = starts.Pop();
                    string inner = text.ToString(start, text.Length - 1 - start);
                    if (Regex.IsMatch(inner, @"^\s*SELECT\b", RegexOptions.IgnoreCase))
                    {
                        text.Length = start;
                        text.Append(level(inner)).Append(')');
                    }
                }
            }
            return level(text.ToString());
        }

        /// <summary>
        /// The columns of a table or view of the stand-in's (null if it has none by that name).
        /// </summary>
        private static System.Collections.Generic.ICollection<string> Columns(SqliteConnection connection, string table)
        {
            try
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT * FROM " + table + " WHERE 0";
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        var columns = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < reader.FieldCount; i++)
                            columns.Add(reader.GetName(i));
                        return columns;
                    }
                }
            }
            catch (SqliteException)
            {
                return null;
            }
        }

        /// <summary>
        /// A value as the stand-in keeps it: a provider value (a number, date, timestamp, interval)
        /// as its text (SQLite reads a number's as the column's number); NULL for null.
        /// </summary>
        private static object Bind(object value)
        {
            if (value is OracleNumber || value is OracleDate || value is OracleTimeStamp || value is OracleIntervalDS || value is OracleIntervalYM)
            {
                return value.ToString();
            }
            return value ?? DBNull.Value;
        }

        private T Run<T>(Func<SqliteCommand, T> run, bool cursor)
        {
            _command?.Dispose();
            var connection = (OracleConnection)DbConnection ?? throw new InvalidOperationException("The command has no connection.");
            _command = connection.Connection.CreateCommand();
            _command.CommandText = OracleSchemaStatements.IsStatement(CommandText) ? "-- schema statement" : Translate(CommandText, connection.Connection);
            foreach (OracleParameter parameter in _parameters)
                _command.Parameters.Add(new SqliteParameter(parameter.ParameterName, Bind(parameter.Value)));
            if (ParameterCheck)
            {
                foreach (Match name in Regex.Matches(_command.CommandText, @"'(?:[^']|'')*'|""[^""]*""|--[^\n]*|/\*[\s\S]*?\*/|:(\w+)"))
                {
                    if (name.Groups[1].Success && !_command.Parameters.Contains(name.Groups[1].Value))
                        _command.Parameters.Add(new SqliteParameter(name.Groups[1].Value, DBNull.Value));
                }
            }
            try
            {
                connection.CountStatement(cursor);
                if (OracleExplainPlan.IsExplainPlan(CommandText))
                {
                    OracleExplainPlan.Run(connection.Connection, CommandText, text => Translate(text, connection.Connection), connection.Database);
                    _command.CommandText = "-- explained";
                }
                else if (OracleComments.IsComment(CommandText))
                {
                    OracleComments.Run(connection.Connection, CommandText, connection.Database);
                    _command.CommandText = "-- commented";
                }
                else if (OracleSchemaStatements.IsStatement(CommandText))
                {
                    OracleSchemaStatements.Run(connection, CommandText);
                }
                return run(_command);
            }
            catch (SqliteException e) when (e.Message.Contains("no transaction is active"))
            {
                // Oracle's COMMIT and ROLLBACK succeed with no transaction to end; SQLite's fail.
                _command.CommandText = "-- no transaction";
                return run(_command);
            }
            catch (SqliteException e)
            {
                throw new OracleException(e);
            }
        }
    }
}

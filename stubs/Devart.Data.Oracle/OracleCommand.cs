// Stands in for Devart.Data.Oracle's OracleCommand: runs its text on the stand-in server (SQLite)
// as it stands, but for spellings that SQLite reads otherwise: names holding # (SERIAL#) are
// quoted, a parenthesized query after UNION [ALL] is read from as a subquery, a parenthesized
// GROUP BY list loses its parentheses, and a last "AND ROWNUM <= n" is a LIMIT. What SQLite can't run (Oracle-only syntax, PL/SQL blocks) fails with an
// OracleException carrying SQLite's message. Oracle's :name parameters are SQLite's too; with
// ParameterCheck those the text names and Parameters lacks are bound as NULL (SQLite refuses a text
// with a parameter not supplied). A COMMIT or ROLLBACK with no transaction open does nothing, as on
// Oracle. A hierarchical query over one table (CONNECT BY … START WITH …) is a recursive one; EXPLAIN
// PLAN is OracleExplainPlan's; the (+) outer joins are OracleOuterJoins'; USER is the user logged on. Each command counts in the session's statistics (V$MYSTAT).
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

        private static string Translate(string sql)
        {
            sql = OracleOuterJoins.Translate(sql);
            // USER, the user logged on, is the session's (a temporary table of one row).
            sql = Regex.Replace(sql, @"(?<=\bSELECT\s+|,\s*)USER(?=\s*(,|\bFROM\b))", "(SELECT USERNAME FROM temp.\"SESSION$USER\") AS \"USER\"", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w.""$#])USER(?![\w$#""(])", "(SELECT USERNAME FROM temp.\"SESSION$USER\")", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w""$#])([A-Za-z_][\w$]*#[\w$#]*)", "\"$1\"");
            sql = Regex.Replace(sql, @"\bGROUP\s+BY\s*\(([^()]*)\)", "GROUP BY $1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\s+AND\s+ROWNUM\s*<=\s*(\d+)\s*$", " LIMIT $1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^\s*SELECT\s+(?<columns>[\s\S]+?)\s+FROM\s+(?<table>\S+)\s+CONNECT\s+BY\s+(?<connect>[\s\S]+?)\s+START\s+WITH\s+(?<start>[\s\S]+?)(?<order>\s+ORDER\s+BY\s+[\s\S]+)?$",
                m => "WITH RECURSIVE \"CONNECT$BY\" AS (SELECT * FROM " + m.Groups["table"].Value + " WHERE " + m.Groups["start"].Value
                    + " UNION ALL SELECT c.* FROM " + m.Groups["table"].Value + " c JOIN \"CONNECT$BY\" p ON " + Regex.Replace(m.Groups["connect"].Value, @"(PRIOR\s+)?\b([A-Za-z_][\w$]*)\b",
                        n => Regex.IsMatch(n.Value, "^(AND|OR|NOT)$", RegexOptions.IgnoreCase) ? n.Value : (n.Groups[1].Success ? "p." : "c.") + n.Groups[2].Value, RegexOptions.IgnoreCase)
                    + ") SELECT " + m.Groups["columns"].Value + " FROM \"CONNECT$BY\"" + m.Groups["order"].Value, RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\b(UNION(?:\s+ALL)?)\s*\(\s*SELECT\b", "$1 SELECT * FROM (SELECT", RegexOptions.IgnoreCase);
        }

        private T Run<T>(Func<SqliteCommand, T> run, bool cursor)
        {
            _command?.Dispose();
            var connection = (OracleConnection)DbConnection ?? throw new InvalidOperationException("The command has no connection.");
            _command = connection.Connection.CreateCommand();
            _command.CommandText = Translate(CommandText);
            foreach (OracleParameter parameter in _parameters)
                _command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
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
                    OracleExplainPlan.Run(connection.Connection, CommandText, Translate, connection.Database);
                    _command.CommandText = "-- explained";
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

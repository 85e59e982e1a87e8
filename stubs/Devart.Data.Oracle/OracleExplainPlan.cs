// Stands in for the Oracle server's EXPLAIN PLAN [SET STATEMENT_ID = '…'] [INTO table] FOR
// statement: the plan is SQLite's (EXPLAIN QUERY PLAN), written to PLAN_TABLE as Oracle's steps.
// A table read whole is TABLE ACCESS FULL, one read by its key TABLE ACCESS BY INDEX ROWID, an index
// read INDEX RANGE SCAN (or FULL SCAN), a temporary sort SORT ORDER BY, GROUP BY or UNIQUE; another
// step keeps SQLite's words. A table's step reads all its rows: its CARDINALITY and COST are their
// number, BYTES their length; a step above others adds up their COST and takes their largest
// CARDINALITY and BYTES. The statement's own step (ID 0) is "SELECT STATEMENT" (or INSERT, …); a sort
// stands above the steps it sorts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Devart.Data.Oracle
{
    internal static class OracleExplainPlan
    {
        private static readonly Regex Statement = new Regex(@"^\s*EXPLAIN\s+PLAN\s+(?:SET\s+STATEMENT_ID\s*=\s*'(?<id>[^']*)'\s+)?(?:INTO\s+(?<table>\S+)\s+)?FOR\s+(?<sql>[\s\S]+)$", RegexOptions.IgnoreCase);
        private static readonly Regex TableStep = new Regex(@"^(?<how>SCAN|SEARCH)\s+(?:TABLE\s+)?(?<table>\w+)(?:\s+AS\s+\w+)?(?:\s+USING\s+(?:COVERING\s+)?INDEX\s+(?<index>\w+)|\s+USING\s+(?:INTEGER\s+)?PRIMARY\s+KEY)?", RegexOptions.IgnoreCase);
        private static readonly Regex SortStep = new Regex(@"^USE\s+TEMP\s+B-TREE\s+FOR\s+(?:(?<what>ORDER BY|GROUP BY)|DISTINCT)", RegexOptions.IgnoreCase);

        public static bool IsExplainPlan(string sql) => Statement.IsMatch(sql);

        /// <summary>
        /// Writes the plan of the statement (already in SQLite's words) of an EXPLAIN PLAN text.
        /// </summary>
        public static int Run(SqliteConnection connection, string text, Func<string, string> translate, string owner)
        {
            Match match = Statement.Match(text);
            string sql = match.Groups["sql"].Value.Trim();
            var steps = new List<Step> { new Step { Id = 0, Operation = sql.Split(null, 2)[0].ToUpperInvariant() + " STATEMENT", Optimizer = "ALL_ROWS" } };
            var ids = new Dictionary<long, Step>();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "EXPLAIN QUERY PLAN " + translate(sql);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var step = new Step { Id = steps.Count, Detail = reader.GetString(3) };
                        step.Parent = ids.TryGetValue(Convert.ToInt64(reader.GetValue(1)), out Step parent) ? parent : steps[0];
                        ids[Convert.ToInt64(reader.GetValue(0))] = step;
                        steps.Add(step);
                    }
                }
            }
            // SQLite lists a sort after the steps whose rows it sorts; Oracle's is above them, and
            // numbers the steps from the top down.
            for (int i = 1; i < steps.Count; i++)
            {
                if (SortStep.IsMatch(steps[i].Detail))
                {
                    steps.Take(i).Where(s => s.Parent == steps[i].Parent).ToList().ForEach(s => s.Parent = steps[i]);
                }
            }
            var ordered = new List<Step>();
            void Number(Step step)
            {
                step.Id = ordered.Count;
                ordered.Add(step);
                steps.Where(s => s.Parent == step).ToList().ForEach(Number);
            }
            Number(steps[0]);
            steps = ordered;
            foreach (Step step in steps.Skip(1))
            {
                Describe(connection, step, owner);
            }
            for (int i = steps.Count - 1; i >= 0; i--)
            {
                Step[] children = steps.Where(s => s.Parent == steps[i]).ToArray();
                steps[i].Cost += children.Sum(s => s.Cost);
                steps[i].Rows = Math.Max(steps[i].Rows, children.Select(s => s.Rows).DefaultIfEmpty().Max());
                steps[i].Bytes = Math.Max(steps[i].Bytes, children.Select(s => s.Bytes).DefaultIfEmpty().Max());
            }
            string table = match.Groups["table"].Success ? match.Groups["table"].Value : "PLAN_TABLE";
            foreach (Step step in steps)
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO " + table + " (STATEMENT_ID, TIMESTAMP, OPERATION, OPTIONS, OBJECT_OWNER, OBJECT_NAME, OPTIMIZER, ID, PARENT_ID, COST, CARDINALITY, BYTES) "
                        + "VALUES (:id, DATETIME('now'), :operation, :options, :owner, :name, :optimizer, :step, :parent, :cost, :rows, :bytes)";
                    command.Parameters.Add(new SqliteParameter("id", match.Groups["id"].Success ? match.Groups["id"].Value : null));
                    command.Parameters.Add(new SqliteParameter("operation", step.Operation));
                    command.Parameters.Add(new SqliteParameter("options", step.Options));
                    command.Parameters.Add(new SqliteParameter("owner", step.Name == null ? null : owner));
                    command.Parameters.Add(new SqliteParameter("name", step.Name));
                    command.Parameters.Add(new SqliteParameter("optimizer", step.Optimizer));
                    command.Parameters.Add(new SqliteParameter("step", step.Id));
                    command.Parameters.Add(new SqliteParameter("parent", (object)step.Parent?.Id));
                    command.Parameters.Add(new SqliteParameter("cost", step.Cost));
                    command.Parameters.Add(new SqliteParameter("rows", step.Rows));
                    command.Parameters.Add(new SqliteParameter("bytes", step.Bytes));
                    command.ExecuteNonQuery();
                }
            }
            return 0;
        }

        private static void Describe(SqliteConnection connection, Step step, string owner)
        {
            Match tableStep = TableStep.Match(step.Detail);
            Match sortStep = SortStep.Match(step.Detail);
            if (tableStep.Success)
            {
                bool search = tableStep.Groups["how"].Value.Equals("SEARCH", StringComparison.OrdinalIgnoreCase);
                bool index = tableStep.Groups["index"].Success;
                step.Operation = index ? "INDEX" : "TABLE ACCESS";
                step.Options = index ? (search ? "RANGE SCAN" : "FULL SCAN") : (search ? "BY INDEX ROWID" : "FULL");
                step.Name = index ? tableStep.Groups["index"].Value : tableStep.Groups["table"].Value;
                ReadTable(connection, tableStep.Groups["table"].Value, step);
            }
            else if (sortStep.Success)
            {
                step.Operation = "SORT";
                step.Options = sortStep.Groups["what"].Success ? sortStep.Groups["what"].Value.ToUpperInvariant() : "UNIQUE";
            }
            else
            {
                step.Operation = step.Detail.ToUpperInvariant();
            }
        }

        private static void ReadTable(SqliteConnection connection, string table, Step step)
        {
            var columns = new List<string>();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT name FROM pragma_table_info(:table)";
                command.Parameters.Add(new SqliteParameter("table", table));
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add("TOTAL(LENGTH(\"" + reader.GetString(0).Replace("\"", "\"\"") + "\"))");
                    }
                }
                command.CommandText = "SELECT COUNT(*), " + (columns.Count == 0 ? "0" : string.Join(" + ", columns)) + " FROM \"" + table.Replace("\"", "\"\"") + "\"";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    reader.Read();
                    step.Rows = step.Cost = Convert.ToInt64(reader.GetValue(0));
                    step.Bytes = Convert.ToInt64(reader.GetValue(1));
                }
            }
        }

        private class Step
        {
            public int Id;
            public Step Parent;
            public string Detail;
            public string Operation;
            public string Options;
            public string Name;
            public string Optimizer;
            public long Cost;
            public long Rows;
            public long Bytes;
        }
    }
}

// Stands in for the Oracle server's COMMENT ON TABLE | MATERIALIZED VIEW | COLUMN name IS 'text':
// the comment goes to the dictionary's ALL_TAB_COMMENTS, ALL_MVIEW_COMMENTS or ALL_COL_COMMENTS row
// of the object (made if it has none); a name without its schema is the current schema's.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Devart.Data.Oracle
{
    internal static class OracleComments
    {
        private const string Name = @"(?:""[^""]+""|[\w$#]+)";
        private static readonly Regex Statement = new Regex(@"^\s*COMMENT\s+ON\s+(?<kind>TABLE|MATERIALIZED\s+VIEW|COLUMN)\s+(?<name>" + Name + @"(?:\s*\.\s*" + Name + @")*)\s+IS\s+'(?<text>(?:[^']|'')*)'\s*;?\s*$", RegexOptions.IgnoreCase);

        public static bool IsComment(string sql) => Statement.IsMatch(sql);

        public static void Run(SqliteConnection connection, string sql, string schema)
        {
            Match match = Statement.Match(sql);
            string kind = Regex.Replace(match.Groups["kind"].Value.ToUpperInvariant(), @"\s+", " ");
            var parts = new System.Collections.Generic.List<string>();
            foreach (Match part in Regex.Matches(match.Groups["name"].Value, Name))
                parts.Add(part.Value.StartsWith("\"") ? part.Value.Trim('"') : part.Value.ToUpperInvariant());
            if (parts.Count < (kind == "COLUMN" ? 3 : 2))
                parts.Insert(0, schema);
            string table = kind == "TABLE" ? "ALL_TAB_COMMENTS" : kind == "COLUMN" ? "ALL_COL_COMMENTS" : "ALL_MVIEW_COMMENTS";
            string nameColumn = kind == "MATERIALIZED VIEW" ? "MVIEW_NAME" : "TABLE_NAME";
            string where = "OWNER = @owner AND " + nameColumn + " = @name" + (kind == "COLUMN" ? " AND COLUMN_NAME = @column" : "");
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.Parameters.AddWithValue("@owner", parts[0]);
                command.Parameters.AddWithValue("@name", parts[1]);
                command.Parameters.AddWithValue("@column", kind == "COLUMN" ? parts[2] : null);
                // Oracle reads an empty literal as NULL, so IS '' clears the comment there; this
                // stub stores the empty string itself.
                command.Parameters.AddWithValue("@text", match.Groups["text"].Value.Replace("''", "'"));
                command.CommandText = "UPDATE " + table + " SET COMMENTS = @text WHERE " + where;
                // This stub makes the row even for a table, view or column that does not exist;
                // Oracle rejects COMMENT ON for such an object.
                if (command.ExecuteNonQuery() == 0)
                {
                    command.CommandText = kind == "TABLE" ? "INSERT INTO ALL_TAB_COMMENTS (OWNER, TABLE_NAME, TABLE_TYPE, COMMENTS) VALUES (@owner, @name, 'TABLE', @text)"
                        : kind == "COLUMN" ? "INSERT INTO ALL_COL_COMMENTS (OWNER, TABLE_NAME, COLUMN_NAME, COMMENTS) VALUES (@owner, @name, @column, @text)"
                        : "INSERT INTO ALL_MVIEW_COMMENTS (OWNER, MVIEW_NAME, COMMENTS) VALUES (@owner, @name, @text)";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}

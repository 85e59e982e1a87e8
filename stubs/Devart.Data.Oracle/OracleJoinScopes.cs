// Stands in for the Oracle server's scope of a JOIN's ON condition: there a column named without
// its table is one of the tables joined so far (those left of the JOIN and its own), while SQLite
// looks it up in every table of the FROM clause, so that a table joined later with a column of the
// same name makes it ambiguous. The stand-in reads such a query as the server does: in an ON
// condition, a column that two of the FROM clause's tables have, and one only of the tables joined
// so far, is qualified by that table's alias. A table's columns are those the stand-in's database
// gives it; a subquery's are not looked up (a name that might be one of its columns stays as is).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Devart.Data.Oracle
{
    internal static class OracleJoinScopes
    {
        private static readonly Regex Token = new Regex(@"\s+|--[^\n]*|/\*[\s\S]*?\*/|'(?:[^']|'')*'|""[^""]*""|[A-Za-z_][\w$#]*|\d+(?:\.\d+)?|\S", RegexOptions.Compiled);

        private static readonly HashSet<string> Ends = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "INTERSECT", "MINUS", "EXCEPT", "START", "CONNECT", "LIMIT", "WINDOW"
        };

        private static readonly HashSet<string> JoinWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "OUTER", "CROSS", "NATURAL"
        };

        private static readonly HashSet<string> Words = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "AND", "OR", "NOT", "NULL", "IS", "IN", "LIKE", "BETWEEN", "EXISTS", "CASE", "WHEN", "THEN", "ELSE", "END", "ESCAPE",
            "SELECT", "FROM", "ON", "AS", "USING", "TRUE", "FALSE"
        };

        private sealed class Item
        {
            public string Name;
            public Lazy<ICollection<string>> Known;

            public ICollection<string> Columns => Known?.Value;
        }

        /// <summary>
        /// The query with its ON conditions' columns qualified as the server reads them; columnsOf
        /// gives a table's (or view's) columns, or null when it has none to give.
        /// </summary>
        public static string Translate(string sql, Func<string, ICollection<string>> columnsOf)
        {
            if (!Regex.IsMatch(sql, @"\bJOIN\b[\s\S]*\bON\b", RegexOptions.IgnoreCase))
            {
                return sql;
            }
            List<Match> tokens = Token.Matches(sql).Cast<Match>().Where(t => !char.IsWhiteSpace(t.Value[0]) && !t.Value.StartsWith("--") && !t.Value.StartsWith("/*")).ToList();
            var qualified = new SortedDictionary<int, (int Length, string Text)>();
            for (int i = 0; i < tokens.Count; i++)
            {
                if (Is(tokens[i], "FROM"))
                {
                    ReadFrom(tokens, i + 1, columnsOf, qualified);
                }
            }
            if (qualified.Count == 0)
            {
                return sql;
            }
            var text = new StringBuilder();
            int at = 0;
            foreach (KeyValuePair<int, (int Length, string Text)> name in qualified)
            {
                text.Append(sql, at, name.Key - at).Append(name.Value.Text);
                at = name.Key + name.Value.Length;
            }
            return text.Append(sql, at, sql.Length - at).ToString();
        }

        /// <summary>
        /// The FROM clause starting at token i (its tables, its JOINs' ON conditions), at its own
        /// parenthesis depth; the names to qualify go to qualified.
        /// </summary>
        private static void ReadFrom(List<Match> tokens, int i, Func<string, ICollection<string>> columnsOf, SortedDictionary<int, (int, string)> qualified)
        {
            var items = new List<Item>();
            var conditions = new List<(int Joined, int Start, int End)>();
            while (i < tokens.Count)
            {
                // A table, or a subquery, and its alias.
                var item = new Item();
                if (tokens[i].Value == "(")
                {
                    i = Close(tokens, i) + 1;
                }
                else
                {
                    string name = tokens[i++].Value;
                    while (i + 1 < tokens.Count && tokens[i].Value == ".")
                    {
                        name += "." + tokens[i + 1].Value;
                        i += 2;
                    }
                    item.Name = name;
                    item.Known = new Lazy<ICollection<string>>(() => columnsOf(name));
                }
                if (i < tokens.Count && Is(tokens[i], "AS"))
                {
                    i++;
                }
                if (i < tokens.Count && IsName(tokens[i]) && !Ends.Contains(tokens[i].Value) && !JoinWords.Contains(tokens[i].Value) && !Is(tokens[i], "ON") && !Is(tokens[i], "USING"))
                {
                    item.Name = tokens[i++].Value;
                }
                items.Add(item);
                // What joins it to the next one.
                if (i < tokens.Count && Is(tokens[i], "ON"))
                {
                    int start = ++i;
                    while (i < tokens.Count && tokens[i].Value != "," && tokens[i].Value != ")" && !Ends.Contains(tokens[i].Value) && !JoinWords.Contains(tokens[i].Value))
                    {
                        i = tokens[i].Value == "(" ? Close(tokens, i) + 1 : i + 1;
                    }
                    conditions.Add((items.Count, start, i));
                }
                else if (i < tokens.Count && Is(tokens[i], "USING"))
                {
                    i = Close(tokens, i + 1) + 1;
                }
                if (i >= tokens.Count || tokens[i].Value == ")" || Ends.Contains(tokens[i].Value))
                {
                    break;
                }
                if (tokens[i].Value == ",")
                {
                    i++;
                    continue;
                }
                while (i < tokens.Count && JoinWords.Contains(tokens[i].Value))
                {
                    i++;
                }
            }
            foreach ((int joined, int start, int end) in conditions)
            {
                for (int t = start; t < end; t++)
                {
                    if (tokens[t].Value == "(" && t + 1 < end && Is(tokens[t + 1], "SELECT"))
                    {
                        // A subquery's names are its own.
                        t = Close(tokens, t);
                        continue;
                    }
                    string name = tokens[t].Value;
                    if (!IsName(tokens[t]) || Words.Contains(name) || (t > 0 && (tokens[t - 1].Value == "." || tokens[t - 1].Value == ":")) || (t + 1 < tokens.Count && (tokens[t + 1].Value == "." || tokens[t + 1].Value == "(")))
                    {
                        continue;
                    }
                    string column = name.Trim('"');
                    if (items.Count(m => m.Columns != null && m.Columns.Contains(column)) < 2)
                    {
                        continue;
                    }
                    List<Item> left = items.Take(joined).ToList();
                    List<Item> owners = left.Where(m => m.Columns == null || m.Columns.Contains(column)).ToList();
                    if (owners.Count == 1 && owners[0].Columns != null)
                    {
                        qualified[tokens[t].Index] = (tokens[t].Length, owners[0].Name + "." + name);
                    }
                }
            }
        }

        private static int Close(List<Match> tokens, int open)
        {
            int depth = 0;
            for (int i = open; i < tokens.Count; i++)
            {
                if (tokens[i].Value == "(")
                {
                    depth++;
                }
                else if (tokens[i].Value == ")" && --depth == 0)
                {
                    return i;
                }
            }
            return tokens.Count - 1;
        }

        private static bool Is(Match token, string word) => string.Equals(token.Value, word, StringComparison.OrdinalIgnoreCase);

        private static bool IsName(Match token) => char.IsLetter(token.Value[0]) || token.Value[0] == '_' || token.Value[0] == '"';
    }
}

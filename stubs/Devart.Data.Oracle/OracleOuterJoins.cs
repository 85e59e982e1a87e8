// Stands in for the Oracle server's old outer-join syntax: in a query's comma-joined FROM list, a
// WHERE condition whose column of a table bears (+) makes that table an outer (optional) one.
// SQLite has no (+); the stand-in reads such a query as the server does: each optional table
// goes after the others as a LEFT JOIN whose ON holds its (+) conditions; the other conditions
// stay in WHERE. Queries in parentheses (subqueries, UNION members) are read the same way.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Devart.Data.Oracle
{
    internal static class OracleOuterJoins
    {
        /// <summary>
        /// Only a (+) on a column written as word.column is read. Oracle also takes an unqualified
        /// or quoted-name column; here such a condition stays in WHERE with its (+) still in it.
        /// </summary>
        private static readonly Regex Marker = new Regex(@"(\w+)\.\w+\s*\(\+\)");
        private static readonly Regex Clause = new Regex(@"^\s*(FROM|WHERE|GROUP\s+BY|ORDER\s+BY|HAVING|UNION|INTERSECT|MINUS|CONNECT\s+BY|START\s+WITH)\b", RegexOptions.IgnoreCase);

        public static string Translate(string sql)
        {
            if (sql.IndexOf("(+)", StringComparison.Ordinal) < 0)
            {
                return sql;
            }
            // Parenthesized parts first, but for the (+) markers themselves.
            var result = new StringBuilder();
            int depth = 0, start = -1;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    int end = SkipString(sql, i);
                    if (depth == 0)
                    {
                        result.Append(sql, i, end - i);
                    }
                    i = end - 1;
                    continue;
                }
                if (c == '(' && !IsMarker(sql, i))
                {
                    if (depth++ == 0)
                    {
                        start = i + 1;
                        result.Append('(');
                    }
                    continue;
                }
                if (c == ')' && depth > 0 && !IsMarkerEnd(sql, i))
                {
                    if (--depth == 0)
                    {
                        result.Append(Translate(sql.Substring(start, i - start))).Append(')');
                    }
                    continue;
                }
                if (depth == 0)
                {
                    result.Append(c);
                }
            }
            return RewriteLevel(result.ToString());
        }

        private static bool IsMarker(string sql, int i) => string.CompareOrdinal(sql, i, "(+)", 0, 3) == 0;

        private static bool IsMarkerEnd(string sql, int i) => i >= 2 && string.CompareOrdinal(sql, i - 2, "(+)", 0, 3) == 0;

        private static int SkipString(string sql, int i)
        {
            for (i++; i < sql.Length; i++)
            {
                if (sql[i] == '\'')
                {
                    if (i + 1 < sql.Length && sql[i + 1] == '\'')
                    {
                        i++;
                        continue;
                    }
                    return i + 1;
                }
            }
            return sql.Length;
        }

        /// <summary>
        /// The query's own level (its parentheses already read): FROM … WHERE … with (+).
        /// </summary>
        private static string RewriteLevel(string sql)
        {
            if (sql.IndexOf("(+)", StringComparison.Ordinal) < 0)
            {
                return sql;
            }
            List<(string Word, int Index)> clauses = TopLevelClauses(sql);
            int from = clauses.FindIndex(c => c.Word == "FROM");
            int where = clauses.FindIndex(c => c.Word == "WHERE");
            if (from < 0 || where != from + 1)
            {
                return sql;
            }
            int fromStart = clauses[from].Index + 4, whereStart = clauses[where].Index + 5;
            int whereEnd = where + 1 < clauses.Count ? clauses[where + 1].Index : sql.Length;
            List<string> tables = SplitTopLevel(sql.Substring(fromStart, clauses[where].Index - fromStart), ",");
            List<string> conditions = SplitTopLevel(sql.Substring(whereStart, whereEnd - whereStart), "AND");
            var optional = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            var kept = new List<string>();
            foreach (string condition in conditions)
            {
                Match marker = Marker.Match(condition);
                if (!marker.Success)
                {
                    kept.Add(condition.Trim());
                    continue;
                }
                string alias = marker.Groups[1].Value;
                if (!optional.TryGetValue(alias, out List<string> on))
                {
                    optional[alias] = on = new List<string>();
                }
                on.Add(condition.Replace("(+)", string.Empty).Trim());
            }
            string Alias(string table) => Regex.Match(table.Trim(), @"(\w+)\s*$").Groups[1].Value;
            var text = new StringBuilder(sql.Substring(0, fromStart)).Append(' ');
            text.Append(string.Join(", ", tables.Where(t => !optional.ContainsKey(Alias(t))).Select(t => t.Trim())));
            foreach (string table in tables.Where(t => optional.ContainsKey(Alias(t))))
            {
                text.Append(" LEFT JOIN ").Append(table.Trim()).Append(" ON ").Append(string.Join(" AND ", optional[Alias(table)]));
            }
            if (kept.Count > 0)
            {
                text.Append(" WHERE ").Append(string.Join(" AND ", kept));
            }
            return text.Append(' ').Append(sql.Substring(whereEnd)).ToString();
        }

        private static List<(string, int)> TopLevelClauses(string sql)
        {
            var clauses = new List<(string, int)>();
            int depth = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    i = SkipString(sql, i) - 1;
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                }
                else if (depth == 0 && (i == 0 || !char.IsLetterOrDigit(sql[i - 1]) && sql[i - 1] != '_'))
                {
                    Match clause = Clause.Match(sql.Substring(i));
                    if (clause.Success && clause.Index == 0)
                    {
                        clauses.Add((Regex.Replace(clause.Groups[1].Value.ToUpperInvariant(), @"\s+", " "), i + clause.Groups[1].Index));
                        i += clause.Length - 1;
                    }
                }
            }
            return clauses;
        }

        /// <summary>
        /// The parts between the separators (a comma, or the word AND) outside parentheses and
        /// strings; BETWEEN … AND … stays whole.
        /// </summary>
        private static List<string> SplitTopLevel(string text, string separator)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool between = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'')
                {
                    i = SkipString(text, i) - 1;
                    continue;
                }
                if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                }
                else if (depth == 0 && IsWord(text, i, "BETWEEN"))
                {
                    between = true;
                }
                else if (depth == 0 && (separator == "," ? c == ',' : IsWord(text, i, "AND")))
                {
                    if (separator == "AND" && between)
                    {
                        between = false;
                        continue;
                    }
                    parts.Add(text.Substring(start, i - start));
                    start = i + separator.Length;
                }
            }
            parts.Add(text.Substring(start));
            return parts.Where(p => p.Trim().Length > 0).ToList();
        }

        private static bool IsWord(string text, int i, string word)
        {
            return i + word.Length <= text.Length && string.Compare(text, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                && (i == 0 || !char.IsLetterOrDigit(text[i - 1]) && text[i - 1] != '_')
                && (i + word.Length == text.Length || !char.IsLetterOrDigit(text[i + word.Length]) && text[i + word.Length] != '_');
        }
    }
}

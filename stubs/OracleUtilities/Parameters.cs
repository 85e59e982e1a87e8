// The utilities' parameters: KEY=VALUE arguments, and those of the PARFILE argument's file, a line
// each. A value may be quoted ('…' or "…"); a list is in parentheses, its items separated by commas.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace OracleUtilities
{
    internal class Parameters
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static Parameters Read(string[] args)
        {
            var parameters = new Parameters();
            foreach (string arg in args)
            {
                parameters.Add(arg);
            }
            string parfile = parameters.Get("PARFILE");
            if (parfile != null)
            {
                // The wizards write the file in the system's code page.
                foreach (string line in File.ReadAllLines(parfile, Encoding.Default))
                {
                    parameters.Add(line);
                }
            }
            return parameters;
        }

        private void Add(string text)
        {
            int equals = text.IndexOf('=');
            if (equals > 0)
                values[text.Substring(0, equals).Trim()] = Unquote(text.Substring(equals + 1).Trim());
        }

        /// <summary>
        /// The value, unquoted; null when the parameter is not given.
        /// </summary>
        public string Get(string name) => values.TryGetValue(name, out string value) ? value : null;

        /// <summary>
        /// A Y/N parameter's value, or the default when it is not given.
        /// </summary>
        public bool IsSet(string name, bool defaultValue)
        {
            string value = Get(name);
            return value == null ? defaultValue : value.Equals("Y", StringComparison.OrdinalIgnoreCase) || value.Equals("YES", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A list's items ("(A, 'B')" gives A and B); one item for a value without parentheses,
        /// none when the parameter is not given.
        /// </summary>
        public List<string> GetList(string name)
        {
            var items = new List<string>();
            string value = Get(name);
            if (value == null)
                return items;
            if (value.StartsWith("(") && value.EndsWith(")"))
                value = value.Substring(1, value.Length - 2);
            var item = new StringBuilder();
            char quote = '\0';
            foreach (char c in value)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == ',')
                {
                    AddItem(items, item);
                    continue;
                }
                item.Append(c);
            }
            AddItem(items, item);
            return items;
        }

        private static void AddItem(List<string> items, StringBuilder item)
        {
            string text = Unquote(item.ToString().Trim(), '\'');
            if (text.Length > 0)
                items.Add(text);
            item.Clear();
        }

        private static string Unquote(string value) => Unquote(Unquote(value, '\''), '"');

        private static string Unquote(string value, char quote) =>
            value.Length > 1 && value[0] == quote && value[value.Length - 1] == quote ? value.Substring(1, value.Length - 2) : value;
    }
}

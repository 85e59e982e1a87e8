// USERID (user/password@server[ AS SYSDBA|SYSOPER]) as a connection to the stand-in server, whose
// Server is its database file; and object names as the utilities read them (OWNER.NAME, either
// part double-quoted to keep its case).
using System;
using System.Collections.Generic;
using Devart.Data.Oracle;

namespace OracleUtilities
{
    internal static class Logon
    {
        public static OracleConnection Connect(string userId)
        {
            var builder = new OracleConnectionStringBuilder();
            string text = userId ?? string.Empty;
            int mode = text.LastIndexOf(" as ", StringComparison.OrdinalIgnoreCase);
            if (mode >= 0)
            {
                builder.ConnectMode = (OracleConnectMode)Enum.Parse(typeof(OracleConnectMode), text.Substring(mode + 4).Trim(), true);
                text = text.Substring(0, mode);
            }
            int at = text.IndexOf('@');
            if (at >= 0)
            {
                builder.Server = text.Substring(at + 1);
                text = text.Substring(0, at);
            }
            int slash = text.IndexOf('/');
            builder.UserId = slash >= 0 ? text.Substring(0, slash) : text;
            if (slash >= 0)
                builder.Password = text.Substring(slash + 1);
            var connection = new OracleConnection(builder.ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// The owner (the default one when the name has none) and the name: unquoted parts in
        /// upper case, quoted ones as they are.
        /// </summary>
        public static (string Owner, string Name) Split(string name, string defaultOwner)
        {
            var parts = new List<string>();
            bool quoted = false;
            int start = 0;
            for (int i = 0; i <= name.Length; i++)
            {
                if (i < name.Length && name[i] == '"')
                    quoted = !quoted;
                if (i == name.Length || (name[i] == '.' && !quoted))
                {
                    string part = name.Substring(start, i - start).Trim();
                    parts.Add(part.Length > 1 && part[0] == '"' && part[part.Length - 1] == '"' ? part.Substring(1, part.Length - 2) : part.ToUpperInvariant());
                    start = i + 1;
                }
            }
            // A quoted "OWNER.NAME" (as the wizards quote names for old clients) is both parts.
            if (parts.Count == 1 && name.Trim().StartsWith("\"") && parts[0].Contains("."))
                parts = new List<string>(parts[0].Split(new[] { '.' }, 2));
            return parts.Count > 1 ? (parts[0], parts[1]) : (defaultOwner, parts[0]);
        }

        public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    }
}

// The stand-in utilities' dump file: text, a line each for its header (EXPORT, the release and the
// mode), each table (TABLE owner name), its columns (COLUMN name type) and its rows (ROW, a value a
// field); fields are separated by tabs. A value is ~ for NULL, else a letter for its type and the
// text: I: an integer, R: a floating-point number, M: a decimal, T: a date and time, B: bytes
// (base 64), S: a text; backslashes, tabs and line ends in texts are escaped.
using System;
using System.Globalization;
using System.Text;

namespace OracleUtilities
{
    internal static class Dump
    {
        public const string Header = "EXPORT";

        public static string Line(params string[] fields)
        {
            var line = new StringBuilder();
            for (int i = 0; i < fields.Length; i++)
            {
                if (i > 0)
                    line.Append('\t');
                line.Append(Escape(fields[i]));
            }
            return line.ToString();
        }

        public static string[] Fields(string line)
        {
            string[] fields = line.Split('\t');
            for (int i = 0; i < fields.Length; i++)
                fields[i] = Unescape(fields[i]);
            return fields;
        }

        public static string Encode(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return "~";
                case long _:
                case int _:
                case short _:
                case byte _:
                    return "I:" + Convert.ToString(value, CultureInfo.InvariantCulture);
                case double number:
                    return "R:" + number.ToString("R", CultureInfo.InvariantCulture);
                case float number:
                    return "R:" + ((double)number).ToString("R", CultureInfo.InvariantCulture);
                case decimal number:
                    return "M:" + number.ToString(CultureInfo.InvariantCulture);
                case DateTime time:
                    return "T:" + time.ToString("o", CultureInfo.InvariantCulture);
                case byte[] bytes:
                    return "B:" + Convert.ToBase64String(bytes);
                default:
                    return "S:" + Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        public static object Decode(string text)
        {
            if (text == "~")
                return DBNull.Value;
            string value = text.Substring(2);
            switch (text[0])
            {
                case 'I':
                    return long.Parse(value, CultureInfo.InvariantCulture);
                case 'R':
                    return double.Parse(value, CultureInfo.InvariantCulture);
                case 'M':
                    return decimal.Parse(value, CultureInfo.InvariantCulture);
                case 'T':
                    return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                case 'B':
                    return Convert.FromBase64String(value);
                default:
                    return value;
            }
        }

        private static string Escape(string text) => text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        private static string Unescape(string text)
        {
            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    char next = text[++i];
                    result.Append(next == 't' ? '\t' : next == 'r' ? '\r' : next == 'n' ? '\n' : next);
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }
    }
}

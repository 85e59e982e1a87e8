/*
 * Converts arbitrary values into forms that an Oracle column of a named type accepts, along two
 * paths that share the same parsing helpers. Convert looks up a handler by the column type's name
 * in a table that yields mostly plain .NET values such as decimal, string, DateTime,
 * DateTimeOffset, TimeSpan, YMInterval or byte arrays. ConvertToProdiderType looks in a second
 * table first, whose handlers wrap those results in provider types such as OracleNumber,
 * OracleDate, OracleTimeStamp and OracleIntervalYM, and falls back to the first table for names it
 * lacks. Both public methods pass null and DBNull through and turn cast, format and overflow
 * exceptions into a false result. Text is parsed with the current culture first and then with a
 * fixed list of cultures shared by the date parsers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Devart.ComponentModel;
using Devart.Data.Oracle;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle
{
    /// <summary>
    /// Converts values to the type supported by provider.
    /// </summary>
    internal partial class DatabaseValueConverter : IDgDatabaseValueConverter
    {
        /// <summary>
        /// Maps an Oracle type name to a handler that returns a mostly plain .NET value; it is used
        /// alone by Convert and as the fallback table by ConvertToProdiderType.
        /// </summary>
        private readonly Dictionary<string, ConvertHandler> serverConverters;
        /// <summary>
        /// Maps a type name to a handler that returns a provider type; it holds no entries for
        /// BINARY_FLOAT, BINARY_DOUBLE, BLOB, RAW or LONG RAW, so those names always reach the
        /// server handlers.
        /// </summary>
        private readonly Dictionary<string, ConvertHandler> providerConverters;
        /// <summary>
        /// TruncateBinary resolves this through GetValue on each call and uses it to decide whether
        /// a column counts as a BLOB and so escapes length truncation.
        /// </summary>
        private readonly IIocDependency<IDgColumnTypeHelper> columnTypeHelper;
        /// <summary>
        /// Cultures tried in array order after the current culture has failed, so when several
        /// cultures accept the same text, the first one in this list decides the result; GetCulture
        /// keeps the array from failing where one name is unknown.
        /// </summary>
        private static readonly System.Globalization.CultureInfo[] parseCultures = new System.Globalization.CultureInfo[]
        {
            new System.Globalization.CultureInfo("uk-UA"),
            new System.Globalization.CultureInfo("en"),
            new System.Globalization.CultureInfo("en-CA"),
            new System.Globalization.CultureInfo("en-AU"),
            new System.Globalization.CultureInfo("ar-SA"),
            new System.Globalization.CultureInfo("nl"),
            new System.Globalization.CultureInfo("zh-CN"),
            new System.Globalization.CultureInfo("he-IL"),
            new System.Globalization.CultureInfo("tr-TR"),
            new System.Globalization.CultureInfo("ja"),
            GetCulture("prs"),
            new System.Globalization.CultureInfo("es-AR")
        };
        /// <summary>
        /// Contract shared by every handler: return true and set result on success, return false
        /// with a null result, or throw InvalidCastException, FormatException or OverflowException,
        /// which the public methods turn into false.
        /// </summary>
        private delegate bool ConvertHandler(DgColumnType columnType, object value, out object result);

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseValueConverter"/> class.
        /// </summary>
        public DatabaseValueConverter(IIocContainer container)
        {
            // The dependency is only created here; TruncateBinary reads its value later.
            columnTypeHelper = container.CreateDependency<IDgColumnTypeHelper>();

            serverConverters = new Dictionary<string, ConvertHandler>();
            providerConverters = new Dictionary<string, ConvertHandler>();

            // Keys are matched with the dictionary's default ordinal, case-sensitive comparer
            // against DgColumnType.Name, so "number" would find no handler; Add throws on a
            // repeated key, so each name can appear only once per table.
            serverConverters.Add("NUMBER", ConvertToDecimal);
            serverConverters.Add("FLOAT", ConvertToDecimal);
            serverConverters.Add("BINARY_FLOAT", ConvertToFloat);
            serverConverters.Add("BINARY_DOUBLE", ConvertToDouble);
            serverConverters.Add("NVARCHAR2", ConvertToString);
            serverConverters.Add("NCHAR", ConvertToString);
            serverConverters.Add("VARCHAR", ConvertToString);
            serverConverters.Add("VARCHAR2", ConvertToString);
            serverConverters.Add("CHAR", ConvertToString);
            serverConverters.Add("CLOB", ConvertToString);
            serverConverters.Add("NCLOB", ConvertToString);
            serverConverters.Add("LONG", ConvertToString);
            serverConverters.Add("XMLTYPE", ConvertToString);
            serverConverters.Add("DATE", ConvertToDateTime);
            serverConverters.Add("TIMESTAMP", ConvertToTimeStamp);
            serverConverters.Add("TIMESTAMP WITH LOCAL TIME ZONE", ConvertToTimeStamp);
            serverConverters.Add("TIMESTAMP WITH TIME ZONE", ConvertToTimeStamp);
            serverConverters.Add("INTERVAL DAY TO SECOND", ConvertToDaySecondInterval);
            serverConverters.Add("INTERVAL YEAR TO MONTH", ConvertToYearMonthInterval);
            serverConverters.Add("BLOB", ConvertToBinary);
            serverConverters.Add("RAW", ConvertToBinary);
            serverConverters.Add("LONG RAW", ConvertToBinary);

            // Provider handlers such as ConvertToOracleNumber accept a value that already has the
            // provider type as it is, and otherwise run the matching server handler and wrap its
            // result.
            providerConverters.Add("NUMBER", ConvertToOracleNumber);
            providerConverters.Add("FLOAT", ConvertToOracleNumber);
            providerConverters.Add("NVARCHAR2", HQQx);
            providerConverters.Add("NCHAR", HQQx);
            providerConverters.Add("VARCHAR", HQQx);
            providerConverters.Add("VARCHAR2", HQQx);
            providerConverters.Add("CHAR", HQQx);
            providerConverters.Add("CLOB", HQQx);
            providerConverters.Add("NCLOB", HQQx);
            providerConverters.Add("LONG", HQQx);
            providerConverters.Add("XMLTYPE", HQQx);
            providerConverters.Add("DATE", ConvertToOracleDate);
            providerConverters.Add("TIMESTAMP", ConvertToOracleTimeStamp);
            providerConverters.Add("TIMESTAMP WITH LOCAL TIME ZONE", ConvertToOracleTimeStamp);
            providerConverters.Add("TIMESTAMP WITH TIME ZONE", ConvertToOracleTimeStamp);
            providerConverters.Add("INTERVAL DAY TO SECOND", WQQb);
            providerConverters.Add("INTERVAL YEAR TO MONTH", ConvertToOracleIntervalYM);
        }

        /// <summary>
        /// Converts the value to provider specific type to support inserting
        /// </summary>
        /// <param name="columnType">Target type of the value.</param>
        /// <param name="value">The value to be converted.</param>
        /// <param name="result">The result of the conversion, or null when conversion is not successful.</param>
        /// <returns>True when conversion is successful.</returns>
        /// <exception cref="ArgumentNullException">columnType is null.</exception>
        public bool ConvertToProdiderType(DgColumnType columnType, object value, out object result)
        {
            Argument.VerifyNotNull(columnType, "columnType");
            // Null and DBNull count as successfully converted and are returned unchanged, so no
            // handler ever receives a null value through this method.
            if (value == null || System.Convert.IsDBNull(value))
            {
                result = value;
                return true;
            }
            ConvertHandler converter;
            bool success;
            // The provider table wins when both tables hold a name; the server table only supplies
            // the names the provider table lacks.
            if (providerConverters.TryGetValue(columnType.Name, out converter) || serverConverters.TryGetValue(columnType.Name, out converter))
            {
                try
                {
                    // Only the three exception types below are caught; any other exception a
                    // handler throws reaches the caller.
                    success = converter(columnType, value, out result);
                }
                catch (InvalidCastException)
                {
                    result = null;
                    success = false;
                }
                catch (FormatException)
                {
                    result = null;
                    success = false;
                }
                catch (OverflowException)
                {
                    result = null;
                    success = false;
                }
            }
            else
            {
                // A type name found in neither table gives false and a null result rather than an
                // exception.
                result = null;
                return false;
            }
            return success;
        }

        /// <summary>
        /// Converts the value to server specific type
        /// </summary>
        /// <param name="columnType">Target type of the value.</param>
        /// <param name="value">The value to be converted.</param>
        /// <param name="result">The result of the conversion, or null when conversion is not successful.</param>
        /// <returns>True when conversion is successful.</returns>
        /// <exception cref="ArgumentNullException">columnType is null.</exception>
        public bool Convert(DgColumnType columnType, object value, out object result)
        {
            Argument.VerifyNotNull(columnType, "columnType");
            if (value == null || System.Convert.IsDBNull(value))
            {
                result = value;
                return true;
            }
            ConvertHandler converter;
            bool success;
            // Only the server table is consulted here, so the result stays a non-provider value
            // except where a handler passes a provider value through, such as OracleTimeStamp,
            // OracleIntervalDS or IBlobStream.
            if (serverConverters.TryGetValue(columnType.Name, out converter))
            {
                try
                {
                    success = converter(columnType, value, out result);
                }
                catch (InvalidCastException)
                {
                    result = null;
                    success = false;
                }
                catch (FormatException)
                {
                    result = null;
                    success = false;
                }
                catch (OverflowException)
                {
                    result = null;
                    success = false;
                }
            }
            else
            {
                result = null;
                return false;
            }
            return success;
        }

        private bool ConvertToOracleDate(DgColumnType columnType, object value, out object result)
        {
            if (value is OracleDate)
            {
                result = value;
                return true;
            }
            object converted;
            // Reuses the DATE server path, so text, IConvertible values and the culture fallback
            // behave the same as for Convert.
            if (!ConvertToDateTime(columnType, value, out converted))
            {
                result = null;
                return false;
            }
            result = new OracleDate((DateTime)converted);
            return true;
        }

        private bool ConvertToOracleIntervalYM(DgColumnType columnType, object value, out object result)
        {
            if (value is OracleIntervalYM)
            {
                result = value;
                return true;
            }
            object converted;
            if (!ConvertToYearMonthInterval(columnType, value, out converted))
            {
                result = null;
                return false;
            }
            // The cast holds because ConvertToYearMonthInterval only reports success with a
            // YMInterval result.
            YMInterval interval = (YMInterval)converted;
            result = new OracleIntervalYM(interval.Year, interval.Month);
            return true;
        }

        private bool ConvertToOracleTimeStamp(DgColumnType columnType, object value, out object result)
        {
            if (value is OracleTimeStamp)
            {
                result = value;
                return true;
            }
            // An OracleDate has no case in ConvertToTimeStamp, so it is widened here before that
            // call.
            if (value is OracleDate)
            {
                result = ((OracleDate)value).ToOracleTimeStamp();
                return true;
            }
            object converted;
            if (!ConvertToTimeStamp(columnType, value, out converted))
            {
                result = null;
                return false;
            }
            // ConvertToTimeStamp yields either a DateTimeOffset or a DateTime here; an offset
            // result keeps its wall-clock time and its offset in the OracleTimeStamp, and a
            // DateTime result is wrapped without one.
            result = converted is DateTimeOffset ? new OracleTimeStamp(((DateTimeOffset)converted).DateTime, ((DateTimeOffset)converted).Offset) : new OracleTimeStamp((DateTime)converted);
            return true;
        }

        private bool ConvertToOracleNumber(DgColumnType columnType, object value, out object result)
        {
            if (value is OracleNumber)
            {
                result = value;
                return true;
            }
            object converted;
            if (!ConvertToDecimal(columnType, value, out converted))
            {
                result = null;
                return false;
            }
            result = new OracleNumber((decimal)converted);
            return true;
        }

        private bool ConvertToDecimal(DgColumnType columnType, object value, out object result)
        {
            if (value is decimal)
            {
                result = value;
                return true;
            }
            string text = value as string;
            // True both for a non-string value and for an empty string; a non-string value goes
            // through IConvertible, and an empty string makes ChangeType throw FormatException,
            // which the public methods report as false.
            if (string.IsNullOrEmpty(text))
            {
                result = (decimal)System.Convert.ChangeType(value, typeof(decimal));
                return true;
            }
            decimal parsed;
            // Text that contains a dot is tried first with the invariant culture and
            // NumberStyles.Any, so "1,234.5" gives 1234.5 whatever the current culture is.
            if (text.Contains(".") && decimal.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out parsed))
            {
                result = parsed;
                return true;
            }
            // Text without a dot, or rejected by the invariant parse, falls back to the current
            // culture, where for example "1,5" can parse as 1.5 in a culture that uses a comma as
            // decimal separator.
            if (decimal.TryParse(text, out parsed))
            {
                result = parsed;
                return true;
            }
            result = null;
            return false;
        }

        private bool ConvertToFloat(DgColumnType columnType, object value, out object result)
        {
            if (value is float)
            {
                result = value;
                return true;
            }
            string text = value as string;
            // Same branching as ConvertToDecimal: non-strings go through IConvertible, and an
            // empty string throws FormatException inside ChangeType.
            if (string.IsNullOrEmpty(text))
            {
                result = System.Convert.ChangeType(value, typeof(float));
                return true;
            }
            float parsed;
            // The invariant parse is tried only when a dot is present; the current-culture parse
            // below catches the rest.
            if (text.Contains(".") && float.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out parsed))
            {
                result = parsed;
                return true;
            }
            if (float.TryParse(text, out parsed))
            {
                result = parsed;
                return true;
            }
            result = null;
            return false;
        }

        private bool ConvertToDouble(DgColumnType columnType, object value, out object result)
        {
            if (value is double)
            {
                result = value;
                return true;
            }
            string text = value as string;
            // Mirrors ConvertToFloat, only with double as target.
            if (string.IsNullOrEmpty(text))
            {
                result = System.Convert.ChangeType(value, typeof(double));
                return true;
            }
            double parsed;
            // A dot in the text selects the invariant parse first, as in the decimal and float
            // handlers.
            if (text.Contains(".") && double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out parsed))
            {
                result = parsed;
                return true;
            }
            if (double.TryParse(text, out parsed))
            {
                result = parsed;
                return true;
            }
            result = null;
            return false;
        }

        private bool ConvertToString(DgColumnType columnType, object value, out object result)
        {
            // Non-string values use their ToString form.
            string text = value as string ?? (value == null ? string.Empty : value.ToString());
            // A Length of zero or less leaves the text whole; otherwise it is cut to Length
            // characters, so "abcdefg" with Length 5 becomes "abcde".
            if (columnType.Length > 0 && text.Length > columnType.Length)
                text = text.Substring(0, columnType.Length);
            result = text;
            return true;
        }

        private bool ConvertToBinary(DgColumnType columnType, object value, out object result)
        {
            byte[] bytes = value as byte[];
            if (bytes != null)
            {
                result = TruncateBinary(bytes, columnType);
                return true;
            }
            // A stream is returned as it is, so no length limit applies to it.
            if (value is IBlobStream)
            {
                result = value;
                return true;
            }
            // Any other value is turned into text and then into bytes, for example "0x0AFF" gives
            // the two bytes 0x0A and 0xFF.
            result = TruncateBinary(ParseBytes(value.ToString()), columnType);
            return true;
        }

        private object TruncateBinary(byte[] bytes, DgColumnType columnType)
        {
            // BLOB columns keep every byte; any other column keeps at most Length bytes, so six
            // bytes for a RAW column of length 4 become the first four.
            if (!columnTypeHelper.GetValue().IsBlob(columnType) && bytes.Length > columnType.Length)
            {
                byte[] truncated = new byte[columnType.Length];
                Array.Copy(bytes, truncated, truncated.Length);
                return truncated;
            }
            return bytes;
        }

        private bool ConvertToDateTime(DgColumnType columnType, object value, out object result)
        {
            if (value is DateTime)
            {
                result = value;
                return true;
            }
            string text = value as string;
            // Non-string values go through IConvertible; an empty string makes ChangeType throw
            // FormatException, which the public methods report as false.
            if (string.IsNullOrEmpty(text))
            {
                result = (DateTime)System.Convert.ChangeType(value, typeof(DateTime));
                return true;
            }
            DateTime parsed;
            // The current culture is tried before the fixed culture list.
            if (DateTime.TryParse(text, out parsed))
            {
                result = parsed;
                return true;
            }
            // Reached only when the current culture rejects the text; the first culture in
            // parseCultures that accepts it decides the date.
            if (TryParseDateTime(text, out parsed))
            {
                result = parsed;
                return true;
            }
            result = null;
            return false;
        }

        private bool ConvertToDaySecondInterval(DgColumnType columnType, object value, out object result)
        {
            // TimeSpan and OracleIntervalDS values both pass through unchanged, so the result type
            // depends on the input.
            if (value is TimeSpan)
            {
                result = value;
                return true;
            }
            if (value is OracleIntervalDS)
            {
                result = value;
                return true;
            }
            string text = value as string;
            TimeSpan parsed;
            // Parsed with TimeSpan's current-culture rules, so "1.02:03:04" gives 1 day, 2 hours,
            // 3 minutes and 4 seconds; non-string values other than the two above give false.
            if (!string.IsNullOrEmpty(text) && TimeSpan.TryParse(text, out parsed))
            {
                result = parsed;
                return true;
            }
            result = null;
            return false;
        }

        private bool ConvertToYearMonthInterval(DgColumnType columnType, object value, out object result)
        {
            // YMInterval is a class here, so the as-cast gives null for any other type.
            YMInterval interval = value as YMInterval;
            if (interval != null)
            {
                result = interval;
                return true;
            }
            // The provider interval is copied into a YMInterval from its Years and Months.
            if (value is OracleIntervalYM)
            {
                OracleIntervalYM oracleInterval = (OracleIntervalYM)value;
                result = new YMInterval(oracleInterval.Years, oracleInterval.Months);
                return true;
            }
            string text = value as string;
            // Text is handed to YMInterval.TryParse; an empty string or any other type gives
            // false.
            if (!string.IsNullOrEmpty(text) && YMInterval.TryParse(text, out interval))
            {
                result = interval;
                return true;
            }
            result = null;
            return false;
        }

        private bool ConvertToTimeStamp(DgColumnType columnType, object value, out object result)
        {
            if (value is OracleTimeStamp)
            {
                result = value;
                return true;
            }
            if (value is DateTime)
            {
                result = value;
                return true;
            }
            DateTimeOffset offsetValue;
            // For a TIMESTAMP WITH TIME ZONE column the offset is kept; for any other column the
            // wall-clock time is kept with a zero offset, since adding Offset back to UtcDateTime
            // gives a UTC-kind DateTime, so 10:00 +02:00 becomes 10:00 +00:00.
            if (value is DateTimeOffset)
            {
                offsetValue = (DateTimeOffset)value;
                result = IsTimeStampWithTimeZone(columnType) ? offsetValue : (DateTimeOffset)(offsetValue.UtcDateTime + offsetValue.Offset);
                return true;
            }
            string text = value as string;
            if (!string.IsNullOrEmpty(text))
            {
                // Offset-aware parsing comes first, so text that DateTimeOffset accepts never
                // reaches the DateTime parsers below and yields a DateTimeOffset result.
                if (DateTimeOffset.TryParse(text, out offsetValue))
                {
                    result = IsTimeStampWithTimeZone(columnType) ? offsetValue : (DateTimeOffset)(offsetValue.UtcDateTime + offsetValue.Offset);
                    return true;
                }
                // Reached only when the current culture rejects the text; the same culture list as
                // for dates is tried.
                if (TryParseDateTimeOffset(text, out offsetValue))
                {
                    result = IsTimeStampWithTimeZone(columnType) ? offsetValue : (DateTimeOffset)(offsetValue.UtcDateTime + offsetValue.Offset);
                    return true;
                }
                DateTime dateValue;
                // These two DateTime attempts can only succeed on text that both DateTimeOffset
                // parses rejected; their result stays a DateTime, which ConvertToOracleTimeStamp
                // wraps without an offset.
                if (DateTime.TryParse(text, out dateValue))
                {
                    result = dateValue;
                    return true;
                }
                if (TryParseDateTime(text, out dateValue))
                {
                    result = dateValue;
                    return true;
                }
            }
            result = null;
            return false;
        }

        private bool TryParseDateTime(string text, out DateTime value)
        {
            // Set so the out parameter is assigned even when the list is empty.
            value = DateTime.MinValue;
            foreach (System.Globalization.CultureInfo culture in parseCultures)
            {
                // DateTimeStyles.None adds no local or universal assumption; the loop stops at the
                // first culture that accepts the text.
                if (DateTime.TryParse(text, culture, System.Globalization.DateTimeStyles.None, out value))
                {
                    return true;
                }
            }
            return false;
        }

        private bool TryParseDateTimeOffset(string text, out DateTimeOffset value)
        {
            value = DateTimeOffset.MinValue;
            foreach (System.Globalization.CultureInfo culture in parseCultures)
            {
                // Same first-match rule as TryParseDateTime, over the same culture list.
                if (DateTimeOffset.TryParse(text, culture, System.Globalization.DateTimeStyles.None, out value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The culture of the name; the invariant culture where the platform has none of it (Mono has
        /// no Dari, prs).
        /// </summary>
        private static System.Globalization.CultureInfo GetCulture(string name)
        {
            try
            {
                // A name the platform rejects yields the invariant culture, which parseCultures
                // then holds in that slot.
                return new System.Globalization.CultureInfo(name);
            }
            catch (System.Globalization.CultureNotFoundException)
            {
                return System.Globalization.CultureInfo.InvariantCulture;
            }
        }

        private byte[] ParseBytes(string text)
        {
            // Null or empty text gives an empty array.
            if (string.IsNullOrEmpty(text)) return new byte[0];
            // Only a lower-case "0x" prefix is removed, and it stays removed even when the rest
            // falls back to ASCII, so "0xABC" gives the three ASCII bytes of "ABC".
            if (text.StartsWith("0x"))
                text = text.Remove(0, 2);
            // An empty rest also counts as hex, so "0x" gives an empty array.
            if (IsHexString(text))
                return Enumerable.Range(0, text.Length).Where(x => x % 2 == 0).Select(x => System.Convert.ToByte(text.Substring(x, 2), 16)).ToArray();
            // Text with an odd length or a non-hex character is stored as its ASCII bytes, with
            // characters outside ASCII replaced by the encoder's fallback character.
            return Encoding.ASCII.GetBytes(text);
        }

        private bool IsHexString(string text)
        {
            // An odd character count rules out hex at once, since each byte needs two digits.
            if (text.Count() % 2 != 0)
                return false;
            foreach (char x in text)
            {
                if (x >= '0' && x <= '9' || x >= 'a' && x <= 'f' || x >= 'A' && x <= 'F')
                    continue;
                return false;
            }
            return true;
        }
        private static bool IsTimeStampWithTimeZone(DgColumnType columnType)
        {
            // The native type's name is checked, not DgColumnType.Name, so TIMESTAMP WITH LOCAL
            // TIME ZONE and a missing or non-Oracle native type count as having no time zone.
            OracleColumnType nativeType = columnType.NativeType as OracleColumnType;
            return nativeType != null && nativeType.Name == "TIMESTAMP WITH TIME ZONE";
        }
    }
}

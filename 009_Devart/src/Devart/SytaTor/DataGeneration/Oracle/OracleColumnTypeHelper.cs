/*
 * Answers the Oracle-specific questions a data generator asks about a column type: its SQL type
 * string, value bounds, step size, fractional digits, display mask, preferred size, default value
 * and the arithmetic helper to use. Most answers switch on the Oracle type name in
 * DgColumnType.Name, with Precision, Scale and Length refining the result, while the category
 * checks read the column's NativeType flags. GetMinMaxValues and GetPrecision use the same
 * interval and timestamp defaults (day precision 2, fractional seconds 3) through
 * GetMaxDigitsValue, so a change to one default has to be made in both. GetMaxValueInDbForColumn
 * queries the database through QueryHelper.
 */
using System;
using System.Text;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Extentions;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.Utils;
using Devart.SytaTor;

namespace Devart.SytaTor.DataGeneration.Oracle
{
    internal class OracleColumnTypeHelper : IDgColumnTypeHelper
    {
        public ValueDistributionMode CheckDefaultValueDistributionMode(DgColumnType columnType, ValueDistributionMode mode) => mode;

        public string GetTypeString(DgColumnType columnType)
        {
            // Converts the type name to an OracleColumnType and copies the size modifiers onto it
            // so GetTypeString can render them.
            OracleColumnType oracleType = (OracleColumnType)columnType.Name;
            oracleType.Length = columnType.Length;
            oracleType.Precision = columnType.Precision;
            oracleType.Scale = columnType.Scale;
            return oracleType.GetTypeString();
        }

        public Tuple<object, object> GetMinMaxValues(DgColumnType columnType)
        {
            // Each case returns a boxed pair in the CLR type the generator uses for that Oracle
            // type: double, float, decimal, YMInterval, DateTime or TimeSpan; any other name gets
            // a pair of nulls.
            switch (columnType.Name)
            {
                case "BINARY_DOUBLE":
                    {
                        // BINARY_DOUBLE takes MathHelper's decimal limits for 12 digits with 2
                        // after the point, converted to double; BINARY_FLOAT uses 7 digits and no
                        // fraction, converted to float.
                        double min = Convert.ToDouble(MathHelper.GetMinDecimal(false, 12, 2));
                        double max = Convert.ToDouble(MathHelper.GetMaxDecimal(12, 2));
                        return new Tuple<object, object>(min, max);
                    }
                case "BINARY_FLOAT":
                    {
                        float min = Convert.ToSingle(MathHelper.GetMinDecimal(false, 7, 0));
                        float max = Convert.ToSingle(MathHelper.GetMaxDecimal(7, 0));
                        return new Tuple<object, object>(min, max);
                    }
                case "DECIMAL":
                case "INTEGER":
                case "FLOAT":
                case "NUMBER":
                    // Bounds for the NUMBER family depend on the column's precision and scale and
                    // come from OracleNumberRange.
                    OracleNumberRange.GetRange(columnType, out decimal minDecimal, out decimal maxDecimal);
                    return new Tuple<object, object>(minDecimal, maxDecimal);
                case "INTERVAL YEAR TO MONTH":
                    {
                        // A missing year precision becomes 0. Example: precision 2 gives
                        // GetMaxDigitsValue(2, 2) = 99, so the range runs from -99 years -11
                        // months to 99 years 11 months.
                        int precision = columnType.Precision ?? 0;
                        int years = GetMaxDigitsValue(precision, precision);
                        return new Tuple<object, object>(new YMInterval(-years, -11), new YMInterval(years, 11));
                    }
                case "DATE":
                    {
                        return new Tuple<object, object>(new DateTime(1, 1, 1), new DateTime(9999, 12, 31));
                    }
                case "INTERVAL DAY TO SECOND":
                    {
                        // Fractional digits are capped at 3 because the TimeSpan takes
                        // milliseconds: scale 6 gives 999 ms, and day precision 2 gives 99 days,
                        // so the range is about ±99 days 23:59:59.999.
                        int dayPrecision = columnType.Precision ?? 2;
                        int secondPrecision = columnType.Scale ?? 3;
                        int days = GetMaxDigitsValue(dayPrecision, dayPrecision);
                        int milliseconds = GetMaxDigitsValue(secondPrecision, 3);
                        return new Tuple<object, object>(new TimeSpan(-days, -23, -59, -59, -milliseconds), new TimeSpan(days, 23, 59, 59, milliseconds));
                    }
                case "TIMESTAMP":
                case "TIMESTAMP WITH TIME ZONE":
                case "TIMESTAMP WITH LOCAL TIME ZONE":
                    {
                        // Scale defaults to 3 and is capped at 3, so scale 0 makes the upper bound
                        // 23:59:59.000 and scale 2 makes it 23:59:59.099.
                        int scale = columnType.Scale ?? 3;
                        return new Tuple<object, object>(new DateTime(1, 1, 1), new DateTime(9999, 12, 31, 23, 59, 59, GetMaxDigitsValue(scale, 3)));
                    }
                default:
                    return new Tuple<object, object>(null, null);
            }
        }

        public object GetIncrement(DgColumnType columnType)
        {
            // Returns the step added per generated value: a double, float, the NUMBER step, a
            // YMInterval or a TimeSpan, including a one-day TimeSpan for DATE.
            switch (columnType.Name)
            {
                case "BINARY_DOUBLE":
                    return 0.00001;
                case "BINARY_FLOAT":
                    return 0.01f;
                case "DECIMAL":
                case "INTEGER":
                case "FLOAT":
                case "NUMBER":
                    return OracleNumberRange.FitStep(1, columnType);
                case "INTERVAL YEAR TO MONTH":
                    return new YMInterval(0, 1);
                case "DATE":
                    return new TimeSpan(1, 0, 0, 0);
                case "INTERVAL DAY TO SECOND":
                case "TIMESTAMP":
                case "TIMESTAMP WITH TIME ZONE":
                case "TIMESTAMP WITH LOCAL TIME ZONE":
                    // The step matches the finest fractional-second digit: scale 0 steps 1 second,
                    // 1 steps 100 ms, 2 steps 10 ms, and a scale of 3 or more, or none, steps 1
                    // ms.
                    if (columnType.Scale.HasValue)
                    {
                        if (columnType.Scale == 0) return new TimeSpan(0, 0, 0, 1);
                        if (columnType.Scale == 1) return new TimeSpan(0, 0, 0, 0, 100);
                        if (columnType.Scale == 2) return new TimeSpan(0, 0, 0, 0, 10);
                    }
                    return new TimeSpan(0, 0, 0, 0, 1);
                default:
                    // Character, binary and any other unlisted types throw here.
                    throw new Exception($"not implemented increment for type {columnType.Name}");
            }
        }

        public int GetPrecision(DgColumnType columnType)
        {
            switch (columnType.Name)
            {
                case "BINARY_DOUBLE":
                    return 5;
                case "BINARY_FLOAT":
                    return 2;
                case "DECIMAL":
                case "INTEGER":
                case "FLOAT":
                case "NUMBER":
                    // A null or non-positive scale yields 0, since the lifted comparison with null
                    // is false.
                    return columnType.Scale > 0 ? columnType.Scale.Value : 0;
                case "INTERVAL YEAR TO MONTH":
                case "DATE":
                    return 0;
                case "INTERVAL DAY TO SECOND":
                    // Rebuilds the same largest interval as GetMinMaxValues and lets MathHelper
                    // count its fractional digits.
                    int dayPrecision = columnType.Precision ?? 2;
                    int secondPrecision = columnType.Scale ?? 3;
                    int days = GetMaxDigitsValue(dayPrecision, dayPrecision);
                    int milliseconds = GetMaxDigitsValue(secondPrecision, 3);
                    var maxSpan = new TimeSpan(days, 23, 59, 59, milliseconds);
                    return MathHelper.GetPrecisionAfterFloatPoint(maxSpan);
                case "TIMESTAMP":
                case "TIMESTAMP WITH TIME ZONE":
                case "TIMESTAMP WITH LOCAL TIME ZONE":
                    int scale = columnType.Scale ?? 3;
                    return MathHelper.GetPrecisionAfterFloatPoint(new DateTime(9999, 12, 31, 23, 59, 59, GetMaxDigitsValue(scale, 3)));
                default:
                    return 0;
            }
        }

        public int GetPreferredMaxSize(DgColumnType columnType)
        {
            switch (columnType.Name)
            {
                case "BINARY_DOUBLE":
                    return 15;
                case "BINARY_FLOAT":
                    return 12;
                case "DECIMAL":
                case "INTEGER":
                case "FLOAT":
                case "NUMBER":
                    return 31;
                case "VARCHAR":
                case "XMLTYPE":
                case "BFILE":
                case "NCHAR":
                case "NCLOB":
                case "BLOB":
                case "CHAR":
                case "CLOB":
                case "LONG":
                case "LONG RAW":
                case "VARCHAR2":
                case "NVARCHAR2":
                case "RAW":
                    // Length 0 reports -1, the same "no preference" value used for unlisted types.
                    return columnType.Length == 0 ? -1 : columnType.Length;
                default:
                    return -1;
            }
        }

        public string GetColumnDefaultValue(DgColumn column)
        {
            if (String.IsNullOrEmpty(column.DefaultValue))
            {
                return null;
            }
            String str = column.DefaultValue;
            // Strips one pair of enclosing parentheses; strings of two characters or fewer, such
            // as "()", are left alone.
            if (str.Length > 2 && str[0] == '(' && str[str.Length - 1] == ')')
            {
                str = str.Substring(1, str.Length - 2);
            }
            // Quotes are removed only for string, date-time and date-time-offset columns with more
            // than two characters. Example: "('abc')" becomes "'abc'" and then "abc", while "(5)"
            // becomes "5".
            if (((str.Length > 2 && IsString(column.DataType)) || IsDateTimeOffset(column.DataType) || IsDateTime(column.DataType)) && str.Length > 2 && str[0] == '\'' && str[str.Length - 1] == '\'')
            {
                return str.Substring(1, str.Length - 2);
            }
            return str;
        }

        public bool IsEmptyStringSupported(DgColumnType columnType) => false;

        public bool IsInteger(DgColumnType columnType) => columnType.NativeType.IsInteger;

        public bool IsFloat(DgColumnType columnType) => columnType.NativeType.IsFloat;

        /// <summary>
        /// Float types count as numeric as well, so every column IsFloat accepts is also accepted
        /// here.
        /// </summary>
        public bool IsNumeric(DgColumnType columnType) => columnType.NativeType.IsNumeric || columnType.NativeType.IsFloat;

        public bool IsDateTimeOffset(DgColumnType columnType) => columnType.NativeType.IsDateTimeOffset;

        public bool IsDateTime(DgColumnType columnType) => columnType.NativeType.IsDateTime;

        public bool IsString(DgColumnType columnType) => columnType.NativeType.IsString;

        public bool IsText(DgColumnType columnType) => columnType.NativeType.IsText;

        public bool IsBinary(DgColumnType columnType) => columnType.NativeType.IsBinary;

        public bool IsBlob(DgColumnType columnType) => columnType.NativeType.IsBlob;

        public bool IsTimeSpan(DgColumnType columnType) => columnType.NativeType.IsTimeSpan;

        public bool IsUnsigned(DgColumnType columnType) => false;

        public bool IsLogical(DgColumnType columnType) => columnType.NativeType.IsLogical;

        public bool IsXml(DgColumnType columnType) => false;

        public bool IsKnownType(DgColumnType columnType) => columnType.NativeType.IsKnownType;

        /// <summary>
        /// Get max value
        /// </summary>
        /// <param name="digits"> Length like 5 for YEAR P</param>
        /// <param name="maxDigits"> Upper limit for the number of digits</param>
        int GetMaxDigitsValue(int digits, int maxDigits)
        {
            // Clamps digits to maxDigits and returns the largest number with that many digits: (2,
            // 2) gives 99, (6, 3) gives 999 and 0 digits gives 0.
            int count = digits <= maxDigits ? digits : maxDigits;
            return (int)Math.Pow(10, count) - 1;
        }

        public IDgDataAlgebra GetDataAlgebra(DgColumnType columnType)
        {
            // Checks run in a fixed order: numeric flags, then date-time-offset before plain
            // date-time, then intervals; anything else gets null.
            if (IsInteger(columnType) || IsNumeric(columnType) || IsFloat(columnType))
                return new NumericDataAlgebra();

            if (IsDateTimeOffset(columnType))
                return new DateTimeOffsetDataAlgebra();

            if (IsDateTime(columnType))
                return new DateTimeDataAlgebra();

            if (IsTimeSpan(columnType))
            {
                // Year-to-month intervals are TimeSpan-flagged but their values are YMInterval,
                // built from years and months, so they need their own algebra.
                if (columnType.Name.Equals("INTERVAL YEAR TO MONTH"))
                    return new YMIntervalDataAlgebra();
                return new TimeSpanDataAlgebra();
            }

            return null;
        }

        public string GetColumnTypeMask(DgColumnType columnType)
        {
            if (IsInteger(columnType))
                return string.Empty;

            if (IsFloat(columnType) || IsNumeric(columnType))
            {
                // Without a known precision and scale (null or -1) the general format "G" is used.
                if (!columnType.Scale.HasValue || columnType.Scale == -1 || !columnType.Precision.HasValue || columnType.Precision == -1) return "G";

                // A scale of zero or less, or above the precision, gives only integer
                // placeholders: precision 5 yields "#####".
                if (columnType.Scale <= 0 || columnType.Scale > columnType.Precision)
                    return new string('#', columnType.Precision.Value);

                var sb = new StringBuilder();
                // Digits before the point are precision minus scale: precision 5, scale 2 gives
                // "###.##"; precision 2, scale 2 gives "0.##".
                var decPrecision = columnType.Precision.Value - columnType.Scale.Value;

                if (decPrecision == 0)
                    sb.Append('0');
                else
                    sb.Append('#', decPrecision);

                return sb.Append('.').Append('#', columnType.Scale.Value).ToString();
            }

            if (IsDateTimeOffset(columnType))
                return "dd/MM/yyyy HH:mm:ss.fff";

            if (IsDateTime(columnType))
            {
                if (string.Equals(columnType.Name, "date", StringComparison.OrdinalIgnoreCase))
                    return "d";
                if (string.Equals(columnType.Name, "time", StringComparison.OrdinalIgnoreCase))
                    return @"hh\:mm\:ss";
                if (string.Equals(columnType.Name, "smalldatetime", StringComparison.OrdinalIgnoreCase))
                    return "dd/MM/yyyy HH:mm";
                return "dd/MM/yyyy HH:mm:ss";
            }

            return string.Empty;
        }

        #region GetMaxValueInDbForColumn

        public object GetMaxValueInDbForColumn(DgColumn column, DgSettings settings)
        {
            var database = settings.DatabaseName;
            string query;

            // NVL makes an empty table or an all-null column return 0 instead of NULL.
            query = " SELECT NVL(MAX(" + column.FullName + "), 0) AS MAX_VAL \r\n" +
                "                FROM " + column.Table.FullName;

            var dataConnectionSupport = settings.ConnectionSupport;

            // If the query throws, the exception is traced and DBNull.Value is returned, so
            // callers can receive 0, DBNull or a value of the column's type.
            var result = DBNull.Value as object;
            try
            {
                result = QueryHelper.ExecuteScalar(dataConnectionSupport, query, database);
            }
            catch (Exception ex)
            {
                Tracer.WriteException(ex);
            }

            return result;
        }

        #endregion GetMaxValueInDbForColumn
    }
}

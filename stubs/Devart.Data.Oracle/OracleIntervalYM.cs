// Stands in for Devart.Data.Oracle's OracleIntervalYM: an INTERVAL YEAR TO MONTH, in months (Value);
// its text is Oracle's, +YY-MM, which Parse reads back. As IConvertible it is its text, or its
// months for a number.
using System;
using System.Globalization;

namespace Devart.Data.Oracle
{
    public struct OracleIntervalYM : IConvertible
    {
        private readonly int months;

        public OracleIntervalYM(int years, int months)
        {
            this.months = years * 12 + months;
        }

        public int Years => months / 12;

        public int Months => months % 12;

        /// <summary>
        /// The interval in months.
        /// </summary>
        public int Value => months;

        public override string ToString() => (months < 0 ? "-" : "+") + Math.Abs(Years).ToString("00", CultureInfo.InvariantCulture) + "-"
            + Math.Abs(Months).ToString("00", CultureInfo.InvariantCulture);

        /// <summary>
        /// Oracle's text of a year-month interval: [+|-]Y[Y…]-MM.
        /// </summary>
        public static OracleIntervalYM Parse(string text)
        {
            string value = text.Trim();
            int sign = value.StartsWith("-", StringComparison.Ordinal) ? -1 : 1;
            string[] parts = value.TrimStart('+', '-').Split('-');
            return new OracleIntervalYM(sign * int.Parse(parts[0], CultureInfo.InvariantCulture),
                parts.Length > 1 ? sign * int.Parse(parts[1], CultureInfo.InvariantCulture) : 0);
        }

        TypeCode IConvertible.GetTypeCode() => TypeCode.Object;
        bool IConvertible.ToBoolean(IFormatProvider provider) => months != 0;
        byte IConvertible.ToByte(IFormatProvider provider) => Convert.ToByte(months);
        char IConvertible.ToChar(IFormatProvider provider) => throw new InvalidCastException();
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => throw new InvalidCastException();
        decimal IConvertible.ToDecimal(IFormatProvider provider) => months;
        double IConvertible.ToDouble(IFormatProvider provider) => months;
        short IConvertible.ToInt16(IFormatProvider provider) => Convert.ToInt16(months);
        int IConvertible.ToInt32(IFormatProvider provider) => months;
        long IConvertible.ToInt64(IFormatProvider provider) => months;
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Convert.ToSByte(months);
        float IConvertible.ToSingle(IFormatProvider provider) => months;
        string IConvertible.ToString(IFormatProvider provider) => ToString();
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Convert.ToUInt16(months);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Convert.ToUInt32(months);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Convert.ToUInt64(months);

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            if (conversionType == typeof(OracleIntervalYM) || conversionType == typeof(object))
            {
                return this;
            }
            return Convert.ChangeType(conversionType == typeof(string) ? (object)ToString() : months, conversionType, provider);
        }
    }
}

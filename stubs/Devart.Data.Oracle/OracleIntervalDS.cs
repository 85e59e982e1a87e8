// Stands in for Devart.Data.Oracle's OracleIntervalDS: an INTERVAL DAY TO SECOND; its text is
// Oracle's, +DD HH:MI:SS.FFFFFF, which Parse reads back. As IConvertible it is its text, or its
// ticks for a number.
using System;
using System.Globalization;

namespace Devart.Data.Oracle
{
    public struct OracleIntervalDS : IConvertible
    {
        private readonly long ticks;

        public OracleIntervalDS(TimeSpan value)
        {
            ticks = value.Ticks;
        }

        public TimeSpan Value => new TimeSpan(ticks);

        public override string ToString() => (ticks < 0 ? "-" : "+") + Value.Duration().Days.ToString("00", CultureInfo.InvariantCulture) + " "
            + Value.Duration().ToString(@"hh\:mm\:ss\.ffffff", CultureInfo.InvariantCulture);

        /// <summary>
        /// Oracle's text of a day-second interval: [+|-]D[D…] HH:MI:SS[.F…].
        /// </summary>
        public static OracleIntervalDS Parse(string text)
        {
            string value = text.Trim();
            bool negative = value.StartsWith("-", StringComparison.Ordinal);
            string[] parts = value.TrimStart('+', '-').Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            TimeSpan time = TimeSpan.FromDays(int.Parse(parts[0], CultureInfo.InvariantCulture))
                + (parts.Length > 1 ? TimeSpan.Parse(parts[1], CultureInfo.InvariantCulture) : TimeSpan.Zero);
            return new OracleIntervalDS(negative ? time.Negate() : time);
        }

        TypeCode IConvertible.GetTypeCode() => TypeCode.Object;
        bool IConvertible.ToBoolean(IFormatProvider provider) => ticks != 0;
        byte IConvertible.ToByte(IFormatProvider provider) => Convert.ToByte(ticks);
        char IConvertible.ToChar(IFormatProvider provider) => throw new InvalidCastException();
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => throw new InvalidCastException();
        decimal IConvertible.ToDecimal(IFormatProvider provider) => ticks;
        double IConvertible.ToDouble(IFormatProvider provider) => ticks;
        short IConvertible.ToInt16(IFormatProvider provider) => Convert.ToInt16(ticks);
        int IConvertible.ToInt32(IFormatProvider provider) => Convert.ToInt32(ticks);
        long IConvertible.ToInt64(IFormatProvider provider) => ticks;
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Convert.ToSByte(ticks);
        float IConvertible.ToSingle(IFormatProvider provider) => ticks;
        string IConvertible.ToString(IFormatProvider provider) => ToString();
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Convert.ToUInt16(ticks);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Convert.ToUInt32(ticks);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Convert.ToUInt64(ticks);

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            if (conversionType == typeof(TimeSpan))
            {
                return Value;
            }
            if (conversionType == typeof(OracleIntervalDS) || conversionType == typeof(object))
            {
                return this;
            }
            return Convert.ChangeType(conversionType == typeof(string) ? (object)ToString() : ticks, conversionType, provider);
        }
    }
}

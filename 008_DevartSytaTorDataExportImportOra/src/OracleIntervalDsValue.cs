/*
 * Wraps an Oracle day-to-second interval so export code can treat it as IConvertible. Numeric
 * results are the tick count of its TimeSpan value, and string results use the interval's own
 * text. Char, Boolean, DateTime, SByte, Single, and ToType targets other than string go to the
 * interval's own IConvertible. The TypeConverter attribute links the wrapper to
 * OracleIntervalDsConverter.
 */
using Devart.Data.Oracle;
using System;
using System.ComponentModel;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  [TypeConverter(typeof (OracleIntervalDsConverter))]
  internal class OracleIntervalDsValue : IConvertible
  {
    private readonly OracleIntervalDS interval;

    public OracleIntervalDsValue(OracleIntervalDS value)
    {
      this.interval = value;
    }

    public override string ToString() => this.interval.ToString();

    public TimeSpan ToTimeSpan() => this.interval.Value;

    /// <summary>
    /// Reports Object rather than a primitive type code.
    /// </summary>
    TypeCode IConvertible.GetTypeCode() => TypeCode.Object;

    bool IConvertible.ToBoolean(IFormatProvider provider) => ((IConvertible) this.interval).ToBoolean(provider);

    byte IConvertible.ToByte(IFormatProvider provider) => ((IConvertible) this.interval).ToByte(provider);

    char IConvertible.ToChar(IFormatProvider provider) => ((IConvertible) this.interval).ToChar(provider);

    DateTime IConvertible.ToDateTime(IFormatProvider provider) => ((IConvertible) this.interval).ToDateTime(provider);

    /// <summary>
    /// Numeric conversions count ticks of 100 ns each, so one second gives 10,000,000.
    /// </summary>
    Decimal IConvertible.ToDecimal(IFormatProvider provider) => Convert.ToDecimal(this.interval.Value.Ticks);

    double IConvertible.ToDouble(IFormatProvider provider) => Convert.ToDouble(this.interval.Value.Ticks);

    /// <summary>
    /// Convert.ToInt16 throws OverflowException past 32,767 ticks, which is about 3.3 milliseconds.
    /// </summary>
    short IConvertible.ToInt16(IFormatProvider provider) => Convert.ToInt16(this.interval.Value.Ticks);

    /// <summary>
    /// Int32 holds at most 2,147,483,647 ticks, about 214.7 seconds; longer intervals throw
    /// OverflowException.
    /// </summary>
    int IConvertible.ToInt32(IFormatProvider provider) => Convert.ToInt32(this.interval.Value.Ticks);

    long IConvertible.ToInt64(IFormatProvider provider) => this.interval.Value.Ticks;

    sbyte IConvertible.ToSByte(IFormatProvider provider) => ((IConvertible) this.interval).ToSByte(provider);

    float IConvertible.ToSingle(IFormatProvider provider) => ((IConvertible) this.interval).ToSingle(provider);

    /// <summary>
    /// The format provider is ignored, so the output matches the parameterless ToString.
    /// </summary>
    string IConvertible.ToString(IFormatProvider provider) => this.ToString();

    object IConvertible.ToType(Type conversionType, IFormatProvider provider)
    {
      return !(conversionType == typeof (string)) ? ((IConvertible) this.interval).ToType(conversionType, provider) : (object) this.ToString();
    }

    /// <summary>
    /// Negative intervals throw OverflowException in the unsigned conversions.
    /// </summary>
    ushort IConvertible.ToUInt16(IFormatProvider provider) => Convert.ToUInt16(this.interval.Value.Ticks);

    uint IConvertible.ToUInt32(IFormatProvider provider) => Convert.ToUInt32(this.interval.Value.Ticks);

    ulong IConvertible.ToUInt64(IFormatProvider provider) => Convert.ToUInt64(this.interval.Value.Ticks);
  }
}

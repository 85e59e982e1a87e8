/*
 * Wraps an Oracle year-to-month interval as IConvertible so export code can convert it. Most
 * numeric results come from the interval's Value. The Convert methods throw OverflowException when
 * that value does not fit the target. The char conversion, the type code and provider-formatted
 * strings come from the interval's own IConvertible. ToType sends each primitive target to the
 * matching method here, so both paths give the same result. The TypeConverter attribute attaches
 * OracleIntervalYmConverter.
 */
using Devart.Data.Oracle;
using System;
using System.ComponentModel;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  [TypeConverter(typeof (OracleIntervalYmConverter))]
  internal class OracleIntervalYmValue : IConvertible
  {
    private readonly OracleIntervalYM interval;

    public OracleIntervalYmValue(OracleIntervalYM value)
    {
      this.interval = value;
    }

    public override string ToString() => this.interval.ToString();

    /// <summary>
    /// Unlike the day-to-second wrapper, which reports Object, this passes on the interval's own
    /// type code.
    /// </summary>
    TypeCode IConvertible.GetTypeCode() => ((IConvertible) this.interval).GetTypeCode();

    bool IConvertible.ToBoolean(IFormatProvider provider)
    {
      return Convert.ToBoolean(this.interval.Value);
    }

    /// <summary>
    /// Convert.ToByte accepts 0 through 255 only; a Value of 300 throws OverflowException.
    /// </summary>
    byte IConvertible.ToByte(IFormatProvider provider)
    {
      return Convert.ToByte(this.interval.Value);
    }

    char IConvertible.ToChar(IFormatProvider provider)
    {
      return ((IConvertible) this.interval).ToChar(provider);
    }

    DateTime IConvertible.ToDateTime(IFormatProvider provider)
    {
      return new DateTime(this.interval.Years, this.interval.Months, 1);
    }

    Decimal IConvertible.ToDecimal(IFormatProvider provider)
    {
      return (Decimal) this.interval.Value;
    }

    double IConvertible.ToDouble(IFormatProvider provider) => this.interval.Value;

    short IConvertible.ToInt16(IFormatProvider provider)
    {
      return Convert.ToInt16(this.interval.Value);
    }

    int IConvertible.ToInt32(IFormatProvider provider)
    {
      return Convert.ToInt32(this.interval.Value);
    }

    long IConvertible.ToInt64(IFormatProvider provider) => this.interval.Value;

    /// <summary>
    /// SByte covers only -128 through 127.
    /// </summary>
    sbyte IConvertible.ToSByte(IFormatProvider provider)
    {
      return Convert.ToSByte(this.interval.Value);
    }

    float IConvertible.ToSingle(IFormatProvider provider) => this.interval.Value;

    /// <summary>
    /// Passes the provider on, unlike the parameterless ToString, which uses the interval's default
    /// text.
    /// </summary>
    string IConvertible.ToString(IFormatProvider provider)
    {
      return ((IConvertible) this.interval).ToString(provider);
    }

    /// <summary>
    /// Checking each type explicitly keeps ToType in line with the direct conversions; for example,
    /// a target of int goes through ToInt32 and Convert.ToInt32.
    /// </summary>
    object IConvertible.ToType(Type conversionType, IFormatProvider provider)
    {
      if (conversionType == typeof (bool))
        return ((IConvertible) this).ToBoolean(provider);
      if (conversionType == typeof (byte))
        return ((IConvertible) this).ToByte(provider);
      if (conversionType == typeof (char))
        return ((IConvertible) this).ToChar(provider);
      if (conversionType == typeof (DateTime))
        return ((IConvertible) this).ToDateTime(provider);
      if (conversionType == typeof (Decimal))
        return ((IConvertible) this).ToDecimal(provider);
      if (conversionType == typeof (double))
        return ((IConvertible) this).ToDouble(provider);
      if (conversionType == typeof (short))
        return ((IConvertible) this).ToInt16(provider);
      if (conversionType == typeof (int))
        return ((IConvertible) this).ToInt32(provider);
      if (conversionType == typeof (long))
        return ((IConvertible) this).ToInt64(provider);
      if (conversionType == typeof (sbyte))
        return ((IConvertible) this).ToSByte(provider);
      if (conversionType == typeof (float))
        return ((IConvertible) this).ToSingle(provider);
      if (conversionType == typeof (string))
        return ((IConvertible) this).ToString(provider);
      if (conversionType == typeof (ushort))
        return ((IConvertible) this).ToUInt16(provider);
      if (conversionType == typeof (uint))
        return ((IConvertible) this).ToUInt32(provider);
      // Targets outside the listed primitives, such as TimeSpan or object, are left to the wrapped
      // interval's own ToType.
      return conversionType == typeof (ulong) ? ((IConvertible) this).ToUInt64(provider) : ((IConvertible) this.interval).ToType(conversionType, provider);
    }

    ushort IConvertible.ToUInt16(IFormatProvider provider)
    {
      return Convert.ToUInt16(this.interval.Value);
    }

    /// <summary>
    /// Negative values throw OverflowException in the unsigned conversions.
    /// </summary>
    uint IConvertible.ToUInt32(IFormatProvider provider)
    {
      return Convert.ToUInt32(this.interval.Value);
    }

    ulong IConvertible.ToUInt64(IFormatProvider provider)
    {
      return Convert.ToUInt64(this.interval.Value);
    }
  }
}

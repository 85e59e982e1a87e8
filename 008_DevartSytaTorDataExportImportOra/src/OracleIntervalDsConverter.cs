/*
 * Lets TypeConverter-based code turn a wrapped Oracle day-to-second interval into a TimeSpan or
 * its string form.
 */
using System;
using System.ComponentModel;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  public class OracleIntervalDsConverter : TypeConverter
  {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof (TimeSpan) || destinationType == typeof (string);
    }

    public override object ConvertTo(
      ITypeDescriptorContext context,
      System.Globalization.CultureInfo culture,
      object value,
      Type destinationType)
    {
      // Any other input, including null, gets NotSupportedException, even for destination types
      // the base class could handle.
      OracleIntervalDsValue interval = value as OracleIntervalDsValue;
      if (interval == null)
        throw new NotSupportedException();
      if (destinationType == typeof (TimeSpan))
        return (object) interval.ToTimeSpan();
      // Strings come from the wrapped interval's own text; other destinations are left to the base
      // converter.
      return !(destinationType == typeof (string)) ? base.ConvertTo(context, culture, value, destinationType) : (object) interval.ToString();
    }
  }
}

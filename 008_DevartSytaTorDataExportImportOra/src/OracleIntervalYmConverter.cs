/*
 * Lets property grids and other TypeConverter users turn an OracleIntervalYmValue into a long or a
 * string. Both conversions go through the value's IConvertible methods with the given culture.
 */
using System;
using System.ComponentModel;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  /// <summary>
  /// Type converter for year-month interval wrappers: they can become a number of months or text.
  /// </summary>
  public class OracleIntervalYmConverter : TypeConverter
  {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof (long) || destinationType == typeof (string);
    }

    public override object ConvertTo(
      ITypeDescriptorContext context,
      System.Globalization.CultureInfo culture,
      object value,
      Type destinationType)
    {
      // Any value that is not an OracleIntervalYmValue throws NotSupportedException, whatever the
      // destination type.
      IConvertible interval = value as OracleIntervalYmValue;
      if (interval == null)
        throw new NotSupportedException();
      if (destinationType == typeof (long))
        return (object) interval.ToInt64(culture);
      // Strings come from ToString with the culture. Other destinations are left to the base
      // converter.
      return !(destinationType == typeof (string)) ? base.ConvertTo(context, culture, value, destinationType) : (object) interval.ToString(culture);
    }
  }
}

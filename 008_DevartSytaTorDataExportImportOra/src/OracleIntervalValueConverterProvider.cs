/*
 * Picks a value converter by column type: day-to-second and year-to-month Oracle intervals each
 * get their own converter, built new on every call.
 */
using Devart.Data.Oracle;
using Devart.SytaTor.DataExportImport.DataExport.Interfaces;
using System;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  internal class OracleIntervalValueConverterProvider : IValueConverterProvider
  {
    public IValueConverter GetConverter(Type type)
    {
      // Any other type yields null.
      return type == typeof (OracleIntervalDS) ? (IValueConverter) new OracleIntervalDsValueConverter() : (type == typeof (OracleIntervalYM) ? (IValueConverter) new OracleIntervalYmValueConverter() : (IValueConverter) null);
    }
  }
}

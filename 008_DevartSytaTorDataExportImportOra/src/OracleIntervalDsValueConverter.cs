/*
 * Wraps OracleIntervalDS values in OracleIntervalDsValue and reports TimeSpan as their type; input
 * of any other type fails at the cast.
 */
using Devart.Data.Oracle;
using Devart.SytaTor.DataExportImport.DataExport.Interfaces;
using System;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  internal class OracleIntervalDsValueConverter : IValueConverter
  {
    public Type ReturnType => typeof (TimeSpan);

    public object Convert(object value) => (object) new OracleIntervalDsValue((OracleIntervalDS) value);
  }
}

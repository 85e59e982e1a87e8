/*
 * Wraps OracleIntervalYM values in OracleIntervalYmValue and reports long as their export type;
 * input of any other type fails at the cast.
 */
using Devart.Data.Oracle;
using Devart.SytaTor.DataExportImport.DataExport.Interfaces;
using System;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  internal class OracleIntervalYmValueConverter : IValueConverter
  {
    public Type ReturnType => typeof (long);

    public object Convert(object value) => (object) new OracleIntervalYmValue((OracleIntervalYM) value);
  }
}

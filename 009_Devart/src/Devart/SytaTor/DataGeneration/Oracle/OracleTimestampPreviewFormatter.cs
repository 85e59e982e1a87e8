/*
 * Turns generated timestamps into preview text in dd/MM/yyyy HH:mm:ss.fff form. The zone offset is
 * appended for DateTimeOffset values and for OracleTimeStamp values of the TimeStampTZ type. Null
 * and DBNull are returned unchanged.
 */
using Devart.Data.Oracle;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using System;


namespace Devart.SytaTor.DataGeneration.Oracle
{
    using System;
    using Devart.Data.Oracle;


    [DgRegisterIgnore]
    internal class OracleTimestampPreviewFormatter : IDgPreviewFormatter
    {
        public object Format(object value)
        {
            if (!Convert.IsDBNull(value) && value != null)
            {
                OracleTimeStamp s;
                if (value is OracleTimeStamp)
                {
                    s = ((OracleTimeStamp)value);
                }
                else
                {
                    if (value is DateTimeOffset)
                    {
                        DateTimeOffset t = ((DateTimeOffset)value);
                        return t.ToString("dd/MM/yyyy HH:mm:ss.fff zzz");
                    }
                    else
                    {
                        // Any value that is neither an OracleTimeStamp nor a DateTimeOffset is
                        // cast to DateTime, so a value of another type throws
                        // InvalidCastException.
                        return ((DateTime)value).ToString("dd/MM/yyyy HH:mm:ss.fff");
                    }
                }

                if (s.TimeStampType != OracleDbType.TimeStampTZ)
                {
                    return s.Value.ToString("dd/MM/yyyy HH:mm:ss.fff");
                }
                else
                {
                    // The timestamp's value and its zone offset are combined into a DateTimeOffset
                    // so that zzz can print the offset.
                    return new DateTimeOffset(s.Value, s.TimeZoneOffset).ToString("dd/MM/yyyy HH:mm:ss.fff zzz");
                }
            }

            return value;
        }
    }
}

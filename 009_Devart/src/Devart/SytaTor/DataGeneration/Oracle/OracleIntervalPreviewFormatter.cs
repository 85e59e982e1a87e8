/*
 * Turns generated interval values into preview text. A TimeSpan becomes
 * days.hours:minutes:seconds.milliseconds, other values use ToString, and null or DBNull come back
 * unchanged.
 */
namespace Devart.SytaTor.DataGeneration.Oracle
{
    using System;
    using Devart.SytaTor.DataGeneration;
    using Devart.SytaTor.DataGeneration.Generators;
    using Devart.SytaTor.DataGeneration.Interfaces;


    [DgRegisterIgnore]
    internal class OracleIntervalPreviewFormatter : IDgPreviewFormatter
    {
        public OracleIntervalPreviewFormatter()
        {
        }

        public object Format(object value)
        {
            if (!Convert.IsDBNull(value) && value != null)
            {
                if (value is TimeSpan)
                {
                    TimeSpan s = ((TimeSpan)value);
                    // Custom TimeSpan formats print no sign, so negative values get a literal
                    // minus: minus 1 day 2 hours shows as -01.02:00:00.000.
                    return s.ToString((s < TimeSpan.Zero) ? @"\-dd\.hh\:mm\:ss\.fff" : @"dd\.hh\:mm\:ss\.fff");
                }
                return value.ToString();
            }
            return value;
        }
    }
}

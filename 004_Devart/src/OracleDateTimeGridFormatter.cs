/*
 * Turns Oracle date and timestamp cell values into display text for a comparison grid, using
 * format strings that UpdateFormats reads from the DataEditor options, and passes any other value
 * to the base formatter. Until UpdateFormats has run, both format fields are null and
 * DateTime.ToString uses its general format.
 */
using Devart.Data.Oracle;
using Devart.SytaTor;
using Devart.SytaTor.Compare.UI.DataComparison.Controllers;
using Devart.Shell;
using System;

internal class OracleDateTimeGridFormatter : CompareGridValueFormatter
{
    private string dateTimeFormat;
    private string timeStampFormat;
    public override string FormatCellValue(object value)
    {
        try
        {
            // The nullable cast gives no value when the cell holds anything other than an
            // OracleTimeStamp, such as an OracleDate.
            OracleTimeStamp? timeStamp = value as OracleTimeStamp?;
            if (timeStamp.HasValue)
            {
                OracleTimeStamp stamp = timeStamp.Value;
                DateTime dateTime = stamp.Value;
                // The time zone text is appended only for TimeStampTZ values.
                return dateTime.ToString(timeStampFormat) + (stamp.TimeStampType == OracleDbType.TimeStampTZ ? " " + stamp.TimeZone : string.Empty);
            }
            if (value is OracleDate date)
            {
                DateTime dateTime = date.Value;
                return dateTime.ToString(dateTimeFormat);
            }
            return base.FormatCellValue(value);
        }
        catch (ArgumentOutOfRangeException)
        {
            // Any ArgumentOutOfRangeException raised while formatting shows as placeholder text
            // instead of propagating.
            return DbEditorsSR.UnrepresentableValue;
        }
    }

    protected override void UpdateFormats(IOptionService optionService)
    {
        dateTimeFormat = (string)optionService.GetValue("DataEditor", "DateTimeEditFormat");
        timeStampFormat = (string)optionService.GetValue("DataEditor", "TimeStampFormat");
        base.UpdateFormats(optionService);
    }
}

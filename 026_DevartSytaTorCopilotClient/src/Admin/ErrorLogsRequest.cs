/*
 * Bounds an error log query by a start and an end date.
 */
using System;

namespace Devart.SytaTor.Copilot.Client.Admin;

public class ErrorLogsRequest
{
    public DateTime FromDate { get; set; }

    public DateTime ToDate { get; set; }
}

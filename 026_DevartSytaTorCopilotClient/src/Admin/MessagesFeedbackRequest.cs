/*
 * Filters feedback queries by date range, an optional license and an optional positive or negative
 * flag.
 */
using System;

namespace Devart.SytaTor.Copilot.Client.Admin;

public class MessagesFeedbackRequest
{
    public bool? IsPositive { get; set; }

    public string? LicenseId { get; set; }

    public DateTime FromDate { get; set; }

    public DateTime ToDate { get; set; }
}

/*
 * Selects token transactions in a date range, optionally for one license.
 */
using System;

namespace Devart.SytaTor.Copilot.Client.Admin;

public class TokenTransactionsRequest
{
    public string? LicenseId { get; set; }

    public DateTime FromDate { get; set; }

    public DateTime ToDate { get; set; }
}

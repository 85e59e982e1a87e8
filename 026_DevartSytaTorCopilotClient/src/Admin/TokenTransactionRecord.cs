/*
 * One token usage entry keyed by a Guid, with its license number, input, output and total tokens,
 * and creation time.
 */
using System;

namespace Devart.SytaTor.Copilot.Client.Admin;

public class TokenTransactionRecord
{
    public Guid Id { get; set; }

    public string LicenseNumber { get; set; }

    public int TotalTokens { get; set; }

    public int InTokens { get; set; }

    public int OutTokens { get; set; }

    public DateTime CreatedAt { get; set; }
}

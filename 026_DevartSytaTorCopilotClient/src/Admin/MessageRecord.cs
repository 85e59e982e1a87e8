/*
 * Holds one logged message with its time, sender IP address, license, optional conversation id,
 * and its input, output and total token counts.
 */
using System;

namespace Devart.SytaTor.Copilot.Client.Admin;

public class MessageRecord
{
    public int Id { get; set; }

    public DateTime CreatedAt { get; set; }

    public string? Message { get; set; }

    public string? IpAddress { get; set; }

    public Guid? ConversationId { get; set; }

    public string? LicenseId { get; set; }

    public int InTokens { get; set; }

    public int OutTokens { get; set; }

    public int TotalTokens { get; set; }
}

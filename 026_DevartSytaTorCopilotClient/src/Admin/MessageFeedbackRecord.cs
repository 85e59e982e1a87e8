/*
 * One feedback entry on a question-and-answer pair: its license, creation time and whether the
 * verdict was positive.
 */
using System;

namespace Devart.SytaTor.Copilot.Client.Admin;

public class MessageFeedbackRecord
{
    public int Id { get; set; }

    public bool IsPositive { get; set; }

    public string? LicenseId { get; set; }

    public string? Question { get; set; }

    public string? Answer { get; set; }

    public DateTime CreatedAt { get; set; }
}

/*
 * Describes one logged error with its id, creation time and message.
 */
using System;

namespace Devart.SytaTor.Copilot.Client.Admin;

public class ErrorLogRecord
{
    public int Id { get; set; }

    public DateTime CreatedAt { get; set; }

    public string? Message { get; set; }
}

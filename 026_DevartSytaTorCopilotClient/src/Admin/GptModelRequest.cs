/*
 * Identifies a model by a numeric id and an optional name.
 */
namespace Devart.SytaTor.Copilot.Client.Admin;

public class GptModelRequest
{
    public int Id { get; set; }

    public string? Name { get; set; }
}

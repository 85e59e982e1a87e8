/*
 * Holds one stored embedding entry: its id, category, component and text content.
 */
namespace Devart.SytaTor.Copilot.Client.Admin;

public class EmbeddingRecord
{
    public int Id { get; set; }

    public string? Category { get; set; }

    public string? Component { get; set; }

    public string? Content { get; set; }
}

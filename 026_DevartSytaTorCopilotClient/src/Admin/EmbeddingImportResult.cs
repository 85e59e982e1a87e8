/*
 * Carries how many embedding records an import reported as imported.
 */
namespace Devart.SytaTor.Copilot.Client.Admin;

public class EmbeddingImportResult
{
    public int ImportedCount { get; set; }
}

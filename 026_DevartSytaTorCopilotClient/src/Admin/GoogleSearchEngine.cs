/*
 * Pairs a search engine identifier with its API key, both as strings.
 */
namespace Devart.SytaTor.Copilot.Client.Admin;

public class GoogleSearchEngine
{
    public string EngineId { get; set; }

    public string ApiKey { get; set; }
}

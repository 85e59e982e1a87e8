/*
 * Collects service-wide settings: message logging, admin credentials, OpenAI keys, search engines,
 * moderation and embedding models, a RAG threshold, a monthly token limit, and URLs and keys for
 * the chat bot and activation services.
 */
namespace Devart.SytaTor.Copilot.Client.Admin;

public class SettingsRecord
{
    public bool MessagesLogEnabled { get; set; }

    public string? AdminName { get; set; }

    public string? AdminPassword { get; set; }

    public string[] OpenAiApiKeys { get; set; }

    /// <summary>
    /// Each entry pairs an engine id with its own API key.
    /// </summary>
    public GoogleSearchEngine[] GoogleSearchEngines { get; set; }

    public string? ModerationModel { get; set; }

    public string? EmbeddingsModel { get; set; }

    public bool DevartChatBotEnabled { get; set; }

    public string? DevartChatBotUrl { get; set; }

    public string? DevartChatBotApiKey { get; set; }

    public string? ActivationServiceUrl { get; set; }

    public string? ActivationServiceApiKey { get; set; }

    public double RagThreshold { get; set; }

    public int TokenMonthlyLimit { get; set; }
}

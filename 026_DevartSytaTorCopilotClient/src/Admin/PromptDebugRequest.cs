/*
 * Carries a prompt, a user message, and the models that test it and check the result.
 */
namespace Devart.SytaTor.Copilot.Client.Admin;

public class PromptDebugRequest
{
    public string? Prompt { get; set; }

    public string? UserMessage { get; set; }

    public string? TestModel { get; set; }

    public string? CheckResultModel { get; set; }
}

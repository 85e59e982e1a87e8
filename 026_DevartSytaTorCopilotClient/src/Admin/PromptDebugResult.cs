/*
 * Holds the tested response, its check response, total score, overall assessment and error text.
 */
namespace Devart.SytaTor.Copilot.Client.Admin;

public class PromptDebugResult
{
    public string? Response { get; set; }

    public string? CheckResponse { get; set; }

    public int TotalScore { get; set; }

    public string? OverallAssessment { get; set; }

    public string? Error { get; set; }
}

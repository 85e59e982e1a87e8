/*
 * Refit declares the chat service calls: completions, moderation, summarization, chat naming,
 * feedback, token requests, and login, logout and license checks.
 */
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Data.Chat;

using System.Net.Http;
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client {
    /// <summary>
    /// The Bearer header carries no token here; Refit fills it in on each call from the
    /// authorization getter configured in its settings.
    /// </summary>
    [Headers("Authorization: Bearer")]
    public interface IChatClient {
        [Post("/api/v1/chat/completions")]
        Task<ChatCompletionResult> CompleteChatAsync([Body] ChatRequest chatRequest);

        /// <summary>
        /// Returning the raw HttpResponseMessage leaves reading the streamed body, checking the
        /// status and disposing the response to the caller.
        /// </summary>
        [Post("/api/v1/chat/completions/stream")]
        Task<HttpResponseMessage> CompleteChatStreamingAsync([Body] ChatRequest chatRequest);

        [Post("/api/v1/chat/moderations")]
        Task<ModerationResult> ClassifyTextAsync([Body] ModerationRequest chatRequest);

        [Post("/api/v1/chat/summarizations")]
        Task<SummarizationResult> SummarizeChatAsync(SummarizationRequest request);

        /// <summary>
        /// The response body comes back as a plain string.
        /// </summary>
        [Post("/api/v1/chat/name")]
        Task<string> GenerateChatNameAsync(GenerateNameRequest request);

        [Post("/api/v1/chat/query-tokens")]
        Task QueryMoreTokensAsync(QueryMoreTokensRequest request);

        [Post("/api/v1/chat/feedbacks")]
        Task ReportMessageFeedbackAsync(FeedbackRequest chatRequest);

        [Post("/api/v1/login")]
        Task<LogInResult> LoginAsync(LogInRequest request);

        [Post("/api/v1/logout")]
        Task<LogInResult> LogoutAsync(LogInRequest request);

        [Post("/api/v1/check-license")]
        Task<LicenseStatusResult> CheckLicenseAsync(LogInRequest request);
    }
}

/*
 * Implements the chat service interface by forwarding each call to the Refit client from
 * ClientBase. Completion, moderation, summarization, naming, token and feedback calls use
 * PostRequestAsync, so a 401 becomes UnauthorizedAccessException. Login, logout and license checks
 * use ExecuteAsync, which wraps any failure in a LogInException. Streaming fetches the raw HTTP
 * response, reads it line by line and hands each parsed "data:" record to a caller callback.
 */
using Devart.SytaTor.Copilot.Client.Serialization;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Data.Chat;
using Newtonsoft.Json;
using Refit;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Devart.SytaTor.Copilot.Client
{
    public class CopilotChatClient : ClientBase<IChatClient>, IChatClient
    {
        /// <summary>
        /// Set only when CreateSettings runs on first Client access; the streaming reader uses it
        /// after its request has already touched Client.
        /// </summary>
        private JsonSerializerSettings jsonSerializerSettings;

        public CopilotChatClient(string url, string apiKey) : base(url, apiKey)
        {
        }

        /// <summary>
        /// Reuses the base settings, so the authorization getter stays, and swaps in a serializer
        /// that knows the chat message and completion converters.
        /// </summary>
        protected override RefitSettings CreateSettings()
        {
            var settings = base.CreateSettings();

            this.jsonSerializerSettings = new JsonSerializerSettings();
            this.jsonSerializerSettings.Converters.Add(new UserChatMessageConverter());
            this.jsonSerializerSettings.Converters.Add(new SystemChatMessageConverter());
            this.jsonSerializerSettings.Converters.Add(new AssistantChatMessageConverter());
            this.jsonSerializerSettings.Converters.Add(new ToolChatMessageConverter());
            this.jsonSerializerSettings.Converters.Add(new ChatMessageConverter());
            this.jsonSerializerSettings.Converters.Add(new ChatCompletionConverter());
            this.jsonSerializerSettings.Converters.Add(new StreamingChatCompletionUpdateConverter());

            settings.ContentSerializer = new NewtonsoftJsonContentSerializer(this.jsonSerializerSettings);

            return settings;
        }

        public Task<ChatCompletionResult> CompleteChatAsync(ChatRequest request)
            => this.PostRequestAsync(c => c.CompleteChatAsync(request));
		/// <summary>
		/// Reads the response one line at a time. Blank lines are skipped. For a line such as
		/// "data: {...}", the text after the five-character prefix is deserialized. Lines without
		/// the prefix leave result null and are dropped. Malformed JSON is skipped silently.
		/// Cancellation is checked only between lines and ends the loop without throwing.
		/// </summary>
		public async Task CompleteChatStreamingAsync(ChatRequest request, Func<ChatStreamCompletionResult, Task> onResult, CancellationToken cancellationToken = default)
		{
			var response = await this.CompleteChatStreamingAsync(request);
			// Throws HttpRequestException for any non-success status before any line is read, so a
			// 401 here is not turned into UnauthorizedAccessException.
			response.EnsureSuccessStatusCode();

			using var stream = await response.Content.ReadAsStreamAsync();
			using var reader = new StreamReader(stream);

			var jsonSerializer = JsonSerializer.Create(this.jsonSerializerSettings);
			var dataPrefix = "data:";

			string line;
			while ((line = await reader.ReadLineAsync()) != null)
			{
				if (cancellationToken.IsCancellationRequested)
					break;

				if (string.IsNullOrWhiteSpace(line))
					continue;

				ChatStreamCompletionResult result = null;
				try
				{
					if (line.StartsWith(dataPrefix))
						using (var stringReader = new StringReader(line.Substring(dataPrefix.Length)))
							result = jsonSerializer.Deserialize<ChatStreamCompletionResult>(new JsonTextReader(stringReader));
				}
				catch (JsonException)
                {
					continue;
                }

				// The callback is awaited before the next line is read, so results reach it one at
				// a time and in stream order.
				if (result != null)
					await onResult(result);
			}
		}

		/// <summary>
		/// PostRequest only guards starting the call; the lambda ignores its argument and uses
		/// this.Client, which is the same cached instance.
		/// </summary>
		public Task<HttpResponseMessage> CompleteChatStreamingAsync(ChatRequest chatRequest)
            => this.PostRequest(c => this.Client.CompleteChatStreamingAsync(chatRequest));

        public Task<ModerationResult> ClassifyTextAsync(ModerationRequest request)
            => this.PostRequestAsync(c => c.ClassifyTextAsync(request));

        public Task<SummarizationResult> SummarizeChatAsync(SummarizationRequest request)
            => this.PostRequestAsync(c => c.SummarizeChatAsync(request));

        public Task<string> GenerateChatNameAsync(GenerateNameRequest request)
            => this.PostRequestAsync(c => c.GenerateChatNameAsync(request));

        public Task<LogInResult> LoginAsync(LogInRequest request)
            => this.ExecuteAsync(c => c.LoginAsync(request));

        public Task<LogInResult> LogoutAsync(LogInRequest request)
            => this.ExecuteAsync(c => c.LogoutAsync(request));
		
        public Task<LicenseStatusResult> CheckLicenseAsync(LogInRequest request)
            => this.ExecuteAsync(c => c.CheckLicenseAsync(request));

        public Task QueryMoreTokensAsync(QueryMoreTokensRequest request)
            => this.PostRequestAsync(c => c.QueryMoreTokensAsync(request));

        public Task ReportMessageFeedbackAsync(FeedbackRequest request)
            => this.PostRequestAsync(c => c.ReportMessageFeedbackAsync(request));

		/// <summary>
		/// Catches every exception type, not just API errors, and rethrows it as a LogInException
		/// with a classified error code.
		/// </summary>
		private async Task<T> ExecuteAsync<T>(Func<IChatClient, Task<T>> task)
		{
			try
			{
				return await task(this.Client);
			}
			catch (Exception ex)
			{
				throw LogInException.Create(ex);
			}
		}
	}
}

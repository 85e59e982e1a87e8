/*
 * Chat messages sent to the service to be summarized.
 */
using Devart.SytaTor.Copilot.Data.Chat;

namespace Devart.SytaTor.Copilot.Client
{
    public class SummarizationRequest
    {
        public ChatMessage[] Messages { get; set; }
    }
}

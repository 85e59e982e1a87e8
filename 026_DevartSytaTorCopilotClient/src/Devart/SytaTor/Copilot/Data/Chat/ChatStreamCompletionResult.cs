namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// One server-sent event of a streamed reply.
    /// </summary>
    public class ChatStreamCompletionResult
    {
        public StreamingChatCompletionUpdate Update { get; set; }
    }
}

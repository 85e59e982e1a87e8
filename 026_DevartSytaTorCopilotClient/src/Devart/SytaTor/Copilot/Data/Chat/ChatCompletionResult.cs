namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// The service's reply to a chat request.
    /// </summary>
    public class ChatCompletionResult
    {
        public ChatCompletion Completion { get; set; }
    }
}

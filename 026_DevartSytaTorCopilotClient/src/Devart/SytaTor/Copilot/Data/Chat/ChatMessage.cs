namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// A message of a conversation; its role picks the kind (system, user, assistant, tool).
    /// </summary>
    public abstract class ChatMessage
    {
        protected ChatMessage(ChatMessageRole role, ChatMessageContent content)
        {
            this.Role = role;
            this.Content = content;
        }

        public ChatMessageRole Role { get; }

        public ChatMessageContent Content { get; }
    }
}

namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// One part of a message's content: a text or a refusal, as Kind tells.
    /// </summary>
    public class ChatMessageContentPart
    {
        public ChatMessageContentPart(ChatMessageContentPartKind kind, string text, string refusal)
        {
            this.Kind = kind;
            this.Text = text;
            this.Refusal = refusal;
        }

        public ChatMessageContentPartKind Kind { get; }

        public string Text { get; }

        public string Refusal { get; }
    }
}

/*
 * A chat message whose role is always fixed to System.
 */
namespace Devart.SytaTor.Copilot.Data.Chat
{
    public class SystemChatMessage : ChatMessage
    {
        public SystemChatMessage(ChatMessageContent content) : base(ChatMessageRole.System, content)
        {
        }
    }
}

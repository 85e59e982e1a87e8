/*
 * A chat message whose role is always fixed to User.
 */
namespace Devart.SytaTor.Copilot.Data.Chat
{
    public class UserChatMessage : ChatMessage
    {
        public UserChatMessage(ChatMessageContent content) : base(ChatMessageRole.User, content)
        {
        }
    }
}

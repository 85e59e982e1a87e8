/*
 * Request body for chat calls: conversation, product, assistant, messages and tools.
 */
using Devart.SytaTor.Copilot.Data.Chat;

namespace Devart.SytaTor.Copilot.Client
{
    public class ChatRequest
    {
        public System.Guid ConversationId { get; set; }
        public string ProductName { get; set; }
        public string Assistant { get; set; }
        public ChatMessage[] Messages { get; set; }
        /// <summary>
        /// Tools starts as an empty list, so callers can add to it without creating one first.
        /// </summary>
        public System.Collections.Generic.IList<ChatTool> Tools { get; set; } = new System.Collections.Generic.List<ChatTool>();
    }
}

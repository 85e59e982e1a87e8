using System.Collections.Generic;

namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// An answer of the assistant, with the tool calls it asked for, if any.
    /// </summary>
    public class AssistantChatMessage : ChatMessage
    {
        public AssistantChatMessage(ChatMessageContent content) : this(content, new ChatToolCall[0])
        {
        }

        public AssistantChatMessage(ChatMessageContent content, IEnumerable<ChatToolCall> toolCalls)
            : base(ChatMessageRole.Assistant, content)
        {
            this.ToolCalls = new List<ChatToolCall>(toolCalls);
        }

        public IList<ChatToolCall> ToolCalls { get; }

        public string Refusal { get; set; }
    }
}

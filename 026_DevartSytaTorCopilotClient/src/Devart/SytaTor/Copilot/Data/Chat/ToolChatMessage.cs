using System;

namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// The result of a tool call, sent back under the id of the call it answers.
    /// </summary>
    public class ToolChatMessage : ChatMessage
    {
        public ToolChatMessage(string toolCallId, ChatMessageContent content) : base(ChatMessageRole.Tool, content)
        {
            this.ToolCallId = toolCallId;
        }

        public string ToolCallId { get; }

        /// <summary>
        /// How long the tool ran.
        /// </summary>
        public TimeSpan? Elapsed { get; set; }
    }
}

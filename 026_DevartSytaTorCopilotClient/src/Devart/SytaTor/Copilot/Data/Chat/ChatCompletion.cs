/*
 * Holds one finished reply as read-only values set once by the constructor: the content, the role,
 * why generation ended, the model name, how long it took, any refusal text, the requested tool
 * calls and optional token usage.
 */
using System;
using System.Collections.Generic;

namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// A whole answer of the service: its content or the tool calls it asks for, and why it ended.
    /// </summary>
    public class ChatCompletion
    {
        /// <summary>
        /// Nothing is checked or copied: every argument, null included, is stored as given. The
        /// tool-call list stays the caller's own instance. Usage defaults to null, so callers
        /// without token counts may omit it.
        /// </summary>
        public ChatCompletion(ChatMessageContent content, ChatMessageRole role, ChatFinishReason finishReason, string model,
            TimeSpan? elapsed, string refusal, IReadOnlyList<ChatToolCall> toolCalls, ChatTokenUsage usage = null)
        {
            this.Content = content;
            this.Role = role;
            this.FinishReason = finishReason;
            this.Model = model;
            this.Elapsed = elapsed;
            this.Refusal = refusal;
            this.ToolCalls = toolCalls;
            this.Usage = usage;
        }

        public ChatMessageContent Content { get; }

        public ChatMessageRole Role { get; }

        public ChatFinishReason FinishReason { get; }

        public string Model { get; }

        public TimeSpan? Elapsed { get; }

        public string Refusal { get; }

        public IReadOnlyList<ChatToolCall> ToolCalls { get; }

        public ChatTokenUsage Usage { get; }
    }
}

/*
 * Holds one piece of a streamed reply as read-only values: a content fragment, tool-call
 * fragments, and the model, finish reason, usage and elapsed time, any of which may be null.
 * FinishReason is nullable here, unlike in ChatCompletion, so updates that carry no reason can
 * leave it empty.
 */
using System;
using System.Collections.Generic;

namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// One streamed piece of an answer; the last one carries the finish reason.
    /// </summary>
    public class StreamingChatCompletionUpdate
    {
        public StreamingChatCompletionUpdate(string model, ChatFinishReason? finishReason, ChatTokenUsage usage, TimeSpan? elapsed,
            ChatMessageContent content, IReadOnlyList<StreamingChatToolCallUpdate> toolCallUpdates)
        {
            this.Model = model;
            this.FinishReason = finishReason;
            this.Usage = usage;
            this.Elapsed = elapsed;
            // The constructor's content argument is exposed under the name ContentUpdate.
            this.ContentUpdate = content;
            this.ToolCallUpdates = toolCallUpdates;
        }

        public string Model { get; }

        public ChatFinishReason? FinishReason { get; }

        public ChatTokenUsage Usage { get; }

        public TimeSpan? Elapsed { get; }

        public ChatMessageContent ContentUpdate { get; }

        public IReadOnlyList<StreamingChatToolCallUpdate> ToolCallUpdates { get; }
    }
}

namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// A piece of a streamed tool call; pieces with the same index make one call.
    /// </summary>
    public class StreamingChatToolCallUpdate
    {
        public StreamingChatToolCallUpdate(int index, string id, string toolName, string toolArgumentsUpdate)
        {
            this.Index = index;
            this.Id = id;
            this.ToolName = toolName;
            this.ToolArgumentsUpdate = toolArgumentsUpdate;
        }

        public int Index { get; }

        public string Id { get; }

        public string ToolName { get; }

        public string ToolArgumentsUpdate { get; }
    }
}

namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// The assistant's request to run a tool; the arguments are one text.
    /// </summary>
    public class ChatToolCall
    {
        public ChatToolCall(string id, string toolName, string toolArguments)
        {
            this.Id = id;
            this.ToolName = toolName;
            this.ToolArguments = toolArguments;
        }

        public string Id { get; }

        public string ToolName { get; }

        public string ToolArguments { get; }
    }
}

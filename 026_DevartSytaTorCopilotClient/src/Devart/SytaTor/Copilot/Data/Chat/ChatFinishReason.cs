namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// Why the service stopped an answer; ToolCalls asks the client to run the tools it names.
    /// </summary>
    public enum ChatFinishReason
    {
        Stop,
        Length,
        ContentFilter,
        ToolCalls
    }
}

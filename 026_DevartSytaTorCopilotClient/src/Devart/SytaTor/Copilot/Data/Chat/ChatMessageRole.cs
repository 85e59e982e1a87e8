namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// Written and read by its member name, e.g. "User".
    /// </summary>
    public enum ChatMessageRole
    {
        System,
        User,
        Assistant,
        Tool
    }
}

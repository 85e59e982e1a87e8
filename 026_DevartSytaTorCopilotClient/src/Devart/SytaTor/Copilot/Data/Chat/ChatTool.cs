namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// A tool offered to the assistant, which may ask for it by name.
    /// </summary>
    public class ChatTool
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}

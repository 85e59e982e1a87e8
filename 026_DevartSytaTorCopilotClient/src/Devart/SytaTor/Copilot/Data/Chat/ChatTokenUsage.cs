/*
 * Holds three token counts fixed at construction; the total is stored as given, never computed
 * from or checked against the other two.
 */
namespace Devart.SytaTor.Copilot.Data.Chat
{
    public class ChatTokenUsage
    {
        public ChatTokenUsage(int inputTokenCount, int outputTokenCount, int totalTokenCount)
        {
            this.InputTokenCount = inputTokenCount;
            this.OutputTokenCount = outputTokenCount;
            this.TotalTokenCount = totalTokenCount;
        }

        public int InputTokenCount { get; }

        public int OutputTokenCount { get; }

        public int TotalTokenCount { get; }
    }
}

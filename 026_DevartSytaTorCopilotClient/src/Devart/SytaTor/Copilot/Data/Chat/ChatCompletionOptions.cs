/*
 * Carries the tool list for a completion request; the given list is kept, not copied.
 */
using System.Collections.Generic;

namespace Devart.SytaTor.Copilot.Data.Chat
{
    public class ChatCompletionOptions
    {
        public ChatCompletionOptions(IList<ChatTool> tools)
        {
            this.Tools = tools;
        }

        public IList<ChatTool> Tools { get; }
    }
}

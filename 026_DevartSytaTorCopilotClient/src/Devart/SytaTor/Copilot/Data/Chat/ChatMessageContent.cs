using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Devart.SytaTor.Copilot.Data.Chat
{
    /// <summary>
    /// The parts of a message's content; a plain text is one text part.
    /// </summary>
    public class ChatMessageContent : Collection<ChatMessageContentPart>
    {
        public ChatMessageContent()
        {
        }

        public ChatMessageContent(string text)
            : this(new[] { new ChatMessageContentPart(ChatMessageContentPartKind.Text, text, null) })
        {
        }

        public ChatMessageContent(IEnumerable<ChatMessageContentPart> parts)
            : base(new List<ChatMessageContentPart>(parts))
        {
        }

        /// <summary>
        /// Content without parts is not written.
        /// </summary>
        public bool IsInnerCollectionDefined()
        {
            return this.Count > 0;
        }
    }
}

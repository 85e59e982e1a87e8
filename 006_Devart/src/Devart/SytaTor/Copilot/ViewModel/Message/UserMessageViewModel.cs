/*
 * Presents a user's chat message with no status shown; its content is the raw text unless that
 * text contains a backtick, in which case the formatter's output is cached until Reset.
 */
using System;
using System.Linq;

namespace Devart.SytaTor.Copilot.ViewModel.Message
{
    public class UserMessageViewModel : MessageViewModel
    {
        private string formattedContent;
        /// <summary>
        /// Null until first checked, then holds whether Text contains a backtick.
        /// </summary>
        private bool? containsCode;
        internal UserMessageViewModel(Data.CopilotMessageModel message, CopilotSessionHistory.MessageFormatter formatter)
            : base(message, formatter, null)
        {
        }

        public override bool StatusVisible
        {
            get
            {
                return false;
            }
        }

        public override string Content
        {
            get
            {
                // An empty formatted result counts as not cached, so formatting runs again on the
                // next read.
                if (string.IsNullOrEmpty(formattedContent))
                {
                    if (string.IsNullOrEmpty(Text) || !ContainsCode())
                        return Text;

                    return formattedContent = GetFormatter().Format(Text);
                }

                return formattedContent;
            }
        }

        public override void Reset()
        {
            // Clearing the cache makes the next Content read format Text again.
            formattedContent = null;
            base.Reset();
        }

        private bool ContainsCode()
        {
            return containsCode ?? (containsCode = Text.Contains("`")).Value;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using CopilotSessionHistory;
using Devart.SytaTor.Copilot.Data;

namespace Devart.SytaTor.Copilot.ViewModel.Message
{
	/// <summary>
	/// A message as the conversation shows it: its formatted content and, for a reply, the tools
	/// called for it.
	/// </summary>
	public class MessageViewModel
	{
		private readonly CopilotMessageModel message;
		private readonly MessageFormatter formatter;
		private readonly IList<ChatToolCallInfo> toolCalls;
		private string content;

		internal MessageViewModel(CopilotMessageModel message, MessageFormatter formatter, IList<ChatToolCallInfo> toolCalls)
		{
			this.message = message;
			this.formatter = formatter;
			this.toolCalls = toolCalls;
		}

		public string Text => message.Text;

		public virtual string Content => content ?? (content = formatter.Format(Text));

		public virtual bool StatusVisible => toolCalls != null && toolCalls.Count > 0;

		public string Status => string.Format(CopilotSR.ToolsCalled, string.Join(", ", (toolCalls ?? new ChatToolCallInfo[0]).Select(c => c.Name)));

		/// <summary>
		/// The next read of Content formats the text again.
		/// </summary>
		public virtual void Reset()
		{
			content = null;
		}

		internal MessageFormatter GetFormatter()
		{
			return formatter;
		}
	}
}

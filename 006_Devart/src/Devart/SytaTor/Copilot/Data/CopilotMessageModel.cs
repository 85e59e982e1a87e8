using System.Collections.Generic;
using Devart.SytaTor.Copilot.Data.Chat;

namespace Devart.SytaTor.Copilot.Data
{
	/// <summary>
	/// A message of a chat session; ToolCalls are the tools the assistant called for a reply of
	/// this run (the history keeps none).
	/// </summary>
	public class CopilotMessageModel
	{
		public CopilotMessageModel(ChatMessageRole role, string text)
		{
			Role = role;
			Text = text;
		}

		public ChatMessageRole Role { get; }

		public string Text { get; }

		public IList<ChatToolCallInfo> ToolCalls { get; } = new List<ChatToolCallInfo>();
	}
}

using System;
using Devart.SytaTor.Copilot.Data.Chat;

namespace Devart.SytaTor.Copilot.History.LiteDB
{
	/// <summary>
	/// A message's document in the store; Id numbers the messages in the order they were added.
	/// </summary>
	public class HistoryMessage : IHistoryMessage
	{
		public int Id { get; set; }

		public Guid SessionId { get; set; }

		public ChatMessageRole Role { get; set; }

		public string Text { get; set; }
	}
}

using System;
using System.Collections.Generic;
using Devart.SytaTor.Copilot.Data.Chat;

namespace Devart.SytaTor.Copilot.History
{
	/// <summary>
	/// The store of the chat sessions and their messages; it is read and written between Open and
	/// Close.
	/// </summary>
	public interface IChatHistory
	{
		ChatHistoryStatus Open();

		void Close();

		/// <summary>
		/// The sessions, the last modified first.
		/// </summary>
		IEnumerable<IHistorySession> ChatSessions { get; }

		IHistorySession CreateChatSession(string name);

		/// <summary>
		/// Writes the session's name and modified date.
		/// </summary>
		void UpdateChatSession(IHistorySession session);

		/// <summary>
		/// Removes the session with its messages.
		/// </summary>
		void DeleteChatSession(Guid id);

		/// <summary>
		/// The session's messages in the order they were added.
		/// </summary>
		IEnumerable<IHistoryMessage> GetMessages(Guid sessionId);

		IHistoryMessage AddMessage(Guid sessionId, ChatMessageRole role, string text);
	}
}

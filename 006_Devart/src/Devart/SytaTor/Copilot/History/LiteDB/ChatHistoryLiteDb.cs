/*
 * Keeps chat sessions and their messages in a LiteDB file, each message linked to its session by
 * SessionId. Open must have returned Opened before the other members are used. Close and Dispose
 * release the file and can be repeated, and a later Open reopens it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Devart.SytaTor.Copilot.Data.Chat;
using LiteDB;

namespace Devart.SytaTor.Copilot.History.LiteDB
{
	/// <summary>
	/// The chat history in a LiteDB file: a collection of sessions and one of their messages.
	/// </summary>
	public class ChatHistoryLiteDb : IChatHistory, IDisposable
	{
		private readonly string fileName;
		private LiteDatabase database;

		public ChatHistoryLiteDb(string fileName)
		{
			this.fileName = fileName;
		}

		/// <summary>
		/// Fetched from the open database on each use.
		/// </summary>
		private ILiteCollection<HistorySession> Sessions => database.GetCollection<HistorySession>("sessions");

		private ILiteCollection<HistoryMessage> Messages => database.GetCollection<HistoryMessage>("messages");

		public ChatHistoryStatus Open()
		{
			// Open does nothing more when the file is already open; on an IO or LiteDB failure it
			// reports Unavailable and stays closed.
			if (database == null)
			{
				try
				{
					Directory.CreateDirectory(Path.GetDirectoryName(fileName));
					database = new LiteDatabase(fileName);
				}
				catch (Exception ex) when (ex is IOException || ex is LiteException)
				{
					return ChatHistoryStatus.Unavailable;
				}
			}
			return ChatHistoryStatus.Opened;
		}

		public void Close()
		{
			database?.Dispose();
			database = null;
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Most recently modified first; the list is built at once, so the query ends before
		/// callers enumerate it.
		/// </summary>
		public IEnumerable<IHistorySession> ChatSessions => Sessions.FindAll().OrderByDescending(s => s.ModifiedDate).ToList();

		public IHistorySession CreateChatSession(string name)
		{
			// ModifiedDate uses local time.
			var session = new HistorySession { Id = Guid.NewGuid(), Name = name, ModifiedDate = DateTime.Now };
			Sessions.Insert(session);
			return session;
		}

		public void UpdateChatSession(IHistorySession session)
		{
			Sessions.Update((HistorySession)session);
		}

		public void DeleteChatSession(Guid id)
		{
			// Messages are deleted first, so none remain for the deleted session.
			Messages.DeleteMany(m => m.SessionId == id);
			Sessions.Delete(id);
		}

		public IEnumerable<IHistoryMessage> GetMessages(Guid sessionId)
		{
			return Messages.Find(m => m.SessionId == sessionId).OrderBy(m => m.Id).ToList();
		}

		public IHistoryMessage AddMessage(Guid sessionId, ChatMessageRole role, string text)
		{
			var message = new HistoryMessage { SessionId = sessionId, Role = role, Text = text };
			Messages.Insert(message);
			return message;
		}
	}
}

/*
 * Extends the chat completion options with a settable message list and database-type string, both
 * kept in plain fields with no checks.
 */
using System.Collections.Generic;
using Devart.SytaTor.Copilot.Data.Chat;

namespace Devart.SytaTor.Copilot.Client
{
	internal class ChatAssistantInternal : ChatCompletionOptions
	{
		private IList<ChatMessage> messages;
		private string messageDatabaseType;

		/// <summary>
		/// Casting null selects the base constructor overload that takes a tool list.
		/// </summary>
		public ChatAssistantInternal() : base((IList<ChatTool>)null)
		{
		}

		public IList<ChatMessage> Messages
		{
			get { return this.messages; }
			set { this.messages = value; }
		}

		public string MessageDatabaseType
		{
			get { return this.messageDatabaseType; }
			set { this.messageDatabaseType = value; }
		}
	}

}

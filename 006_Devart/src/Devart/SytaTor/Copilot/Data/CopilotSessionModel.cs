using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Copilot.Data.Chat;
using Devart.SytaTor.Copilot.History;

namespace Devart.SytaTor.Copilot.Data
{
	/// <summary>
	/// A chat session of the history: its messages are read when first asked for, and each one
	/// added is written at once.
	/// </summary>
	public class CopilotSessionModel : INotifyPropertyChanged
	{
		private readonly IChatHistory history;
		private readonly IHistorySession session;
		private List<CopilotMessageModel> messages;

		public CopilotSessionModel(IIocContainer container, IChatHistory history, IHistorySession session)
		{
			this.history = history;
			this.session = session;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public Guid Id => session.Id;

		public string Name
		{
			get
			{
				return session.Name;
			}
			set
			{
				session.Name = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name)));
			}
		}

		public DateTime ModifiedDate => session.ModifiedDate;

		public IList<CopilotMessageModel> Messages
		{
			get
			{
				if (messages == null)
				{
					messages = history.GetMessages(Id).Select(m => new CopilotMessageModel(m.Role, m.Text)).ToList();
				}
				return messages;
			}
		}

		public CopilotMessageModel AddMessage(ChatMessageRole role, string text)
		{
			// The messages are read before the store gets the new one, so that it is listed once.
			IList<CopilotMessageModel> list = Messages;
			history.AddMessage(Id, role, text);
			var message = new CopilotMessageModel(role, text);
			list.Add(message);
			session.ModifiedDate = DateTime.Now;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ModifiedDate)));
			return message;
		}

		/// <summary>
		/// Writes the session's name and modified date to the history.
		/// </summary>
		public void Save()
		{
			history.UpdateChatSession(session);
		}
	}
}

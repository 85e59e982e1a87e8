using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Devart.ComponentModel;
using Devart.SytaTor;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.History;
using Devart.Shell;

namespace CopilotSessionHistory
{ ///<summary> /// Управляет сессиями чата поверх хранилища истории чата. ///</summary>
	internal class SessionHistoryManager : IDisposable
	{
		///<summary>Контейнер служб.</summary>
		private readonly IIocContainer container;

		///<summary>Хранилище истории чата.</summary>
		private readonly IChatHistory chatHistory;

		///<summary>Список загруженных сессий.</summary>
		private readonly System.Lazy<System.Collections.Generic.List<Devart.SytaTor.Copilot.Data.CopilotSessionModel>> sessions;

		///<summary> /// Конструктор класса. ///</summary>
		public SessionHistoryManager(Devart.Shell.IIocContainer container)
		{
			this.container = Devart.ComponentModel.Argument.VerifyNotNull(container, "container");
			// The store file sits in the shell's common data directory, shared by every manager
			// instance.
			string storePath = System.IO.Path.Combine(Devart.Shell.ServiceManager.Shell.GetDirectory(Devart.Shell.ShellDirectoryType.ShellCommonData), "sessions.db");
			chatHistory = new Devart.SytaTor.Copilot.History.LiteDB.ChatHistoryLiteDb(storePath);
			// Sessions are read from the store only on first access to the list, not when the
			// manager is built.
			sessions = new System.Lazy<System.Collections.Generic.List<Devart.SytaTor.Copilot.Data.CopilotSessionModel>>(LoadSessions);
		}

		///<summary> /// Освобождает управляемые ресурсы. ///</summary>
		public void Dispose()
		{
			((IDisposable)chatHistory)?.Dispose();
		}

		///<summary>Список всех сессий.</summary>
		public System.Collections.Generic.IEnumerable<Devart.SytaTor.Copilot.Data.CopilotSessionModel> Sessions
		{
			get
			{
				return sessions.Value;
			}
		}

		///<summary> /// Создает новую сессию чата. ///</summary>
		public Devart.SytaTor.Copilot.Data.CopilotSessionModel CreateSession(string name = null)
		{
			// A null or empty name falls back to the default new-chat name; the new model joins
			// the list only after the store has created the session.
			Devart.SytaTor.Copilot.Data.CopilotSessionModel session = CreateSessionModel(chatHistory.CreateChatSession(string.IsNullOrEmpty(name) ? Devart.SytaTor.CopilotSR.NewChatName : name));
			sessions.Value.Add(session);
			return session;
		}

		///<summary> /// Удаляет сессию по заданному Id. ///</summary>
		public void DeleteSession(System.Guid id)
		{
			// The predicate overload of IndexOf finds the first session with this Id; an unknown
			// Id gives -1 and the call does nothing, so deleting twice is harmless.
			int index = sessions.Value.FindIndex((Devart.SytaTor.Copilot.Data.CopilotSessionModel s) => s.Id == id);
			if (index >= 0)
			{
				// The store is updated before the in-memory list, so if the delete throws, the
				// session stays listed and matches the store.
				chatHistory.DeleteChatSession(id);
				sessions.Value.RemoveAt(index);
			}
		}

		///<summary> /// Открывает историю чата. ///</summary>
		public Devart.SytaTor.Copilot.History.ChatHistoryStatus OpenHistory()
		{
			return chatHistory.Open();
		}

		///<summary> /// Закрывает историю чата. ///</summary>
		public void Close()
		{
			chatHistory.Close();
		}

		///<summary> /// Создает модель сессии и подписывается на изменения ее свойств. ///</summary>
		private Devart.SytaTor.Copilot.Data.CopilotSessionModel CreateSessionModel(Devart.SytaTor.Copilot.History.IHistorySession historySession)
		{
			Devart.SytaTor.Copilot.Data.CopilotSessionModel model = new Devart.SytaTor.Copilot.Data.CopilotSessionModel(container, chatHistory, historySession);
			// Every model, loaded or created, is subscribed here, so each one reports name and
			// date changes.
			model.PropertyChanged += OnSessionPropertyChanged;
			return model;
		}

		///<summary> /// Обрабатывает изменение свойств Name и ModifiedDate сессии. ///</summary>
		private void OnSessionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only name and modified-date changes refresh the list; other property changes are
			// ignored.
			if (e.PropertyName == "Name" || e.PropertyName == "ModifiedDate")
			{
				((Devart.SytaTor.Copilot.Data.CopilotSessionModel)sender).Save();
			}
		}

		///<summary> /// Заполняет список всех сессий. ///</summary>
		private System.Collections.Generic.List<Devart.SytaTor.Copilot.Data.CopilotSessionModel> LoadSessions()
		{
			return new System.Collections.Generic.List<Devart.SytaTor.Copilot.Data.CopilotSessionModel>(from s in chatHistory.ChatSessions
			select CreateSessionModel(s));
		}
	}
}

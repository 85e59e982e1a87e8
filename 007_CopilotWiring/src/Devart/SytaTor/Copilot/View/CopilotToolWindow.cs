/*
 * Builds the assistant's WinForms tool window and keeps it in step with a CopilotModel.
 * ShowAssistantAsync sets the chat context from a connection and opens the history once. It signs
 * in when the model has no token, then enables controls through UpdateState. Sending, creating and
 * deleting sessions all go through model.History. After each of these, FillSessions rebuilds the
 * session list, and ShowMessages redraws the selected session's messages as plain text. The input
 * is usable only while the history is open and a token exists.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CopilotSessionHistory;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Data.Chat;
using Devart.SytaTor.Copilot.History;
using Devart.SytaTor.Copilot.Resources;
using Devart.SytaTor.Copilot.ViewModel;
using Devart.SytaTor.Copilot.ViewModel.Message;

namespace Devart.SytaTor.Copilot.View
{
	/// <summary>
	/// The assistant's window: the connection's database, the sign-in's state, the sessions of the
	/// history, the conversation of the chosen one and the input box. Questions can be sent once
	/// the model has the service's token.
	/// </summary>
	public class CopilotToolWindow : ToolWindowControl
	{
		private readonly IIocContainer container;
		private readonly CopilotModel model;
		private readonly Label contextLabel = new Label { Dock = DockStyle.Top, Height = 20 };
		private readonly Label statusLabel = new Label { Name = "statusLabel", Dock = DockStyle.Top, Height = 36 };
		private readonly ComboBox sessionsBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
		private readonly Button newButton = new Button { Dock = DockStyle.Right, Text = CopilotSR.NewChat, Width = 80 };
		private readonly Button deleteButton = new Button { Dock = DockStyle.Right, Text = CopilotSR.DeleteChat, Width = 70 };
		private readonly RichTextBox conversation = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
		private readonly TextBox inputBox = new TextBox { Dock = DockStyle.Fill, Multiline = true };
		private readonly Button sendButton = new Button { Dock = DockStyle.Right, Text = CopilotSR.Send, Width = 70 };
		/// <summary>
		/// Becomes true only after OpenHistory reports Opened. Until then, sessions are not listed
		/// and the buttons stay disabled, and a later ShowAssistantAsync tries to open the history
		/// again.
		/// </summary>
		private bool historyOpened;

		public CopilotToolWindow(IIocContainer container)
		{
			this.container = container;
			model = container.Resolve<CopilotModel>();
			var sessionsPanel = new Panel { Dock = DockStyle.Top, Height = 26 };
			sessionsPanel.Controls.AddRange(new Control[] { sessionsBox, newButton, deleteButton });
			var inputPanel = new Panel { Dock = DockStyle.Bottom, Height = 64 };
			inputPanel.Controls.AddRange(new Control[] { inputBox, sendButton });
			// WinForms docks the last control in the collection first. So contextLabel goes at the
			// very top, then statusLabel, then sessionsPanel, with inputPanel at the bottom. The
			// conversation, added first, fills what remains.
			Controls.AddRange(new Control[] { conversation, inputPanel, sessionsPanel, statusLabel, contextLabel });
			sessionsBox.SelectedIndexChanged += (s, e) => ShowMessages();
			newButton.Click += (s, e) => FillSessions(model.History.CreateSession());
			deleteButton.Click += OnDelete;
			sendButton.Click += OnSend;
			conversation.LinkClicked += OnLinkClicked;
			// historyOpened is still false here, so every input starts disabled until
			// ShowAssistantAsync has run.
			UpdateState();
		}

		public override string ShortcutContext => AiAssistantContext.Name;

		/// <summary>
		/// Sets the chat's context to the connection (opening it), opens the history and signs in
		/// unless the model has a token; the window shows a refused sign-in's message.
		/// </summary>
		public async Task ShowAssistantAsync(IDataConnectionSupport connection)
		{
			try
			{
				// A closed connection is opened before the context is built from it.
				if (connection != null && !connection.IsOpen)
				{
					connection.Open();
				}
				model.Context = new CopilotContext(container, connection);
				contextLabel.Text = connection == null ? CopilotSR.NoConnection
					: string.Format(CopilotSR.ContextDatabase, container.Resolve<IUiResources>().Database, connection.Database);
				if (!historyOpened)
				{
					// A failed open leaves the flag false, and FillSessions then lists nothing.
					historyOpened = model.History.OpenHistory() == ChatHistoryStatus.Opened;
					FillSessions(null);
				}
				// Signs in only when there is no token yet, so showing the window again reuses an
				// existing sign-in.
				if (model.Token == null)
				{
					statusLabel.Text = CopilotSR.SigningIn;
					await model.SignInAsync();
				}
				// Picks the status in priority order: an unavailable history comes first, then a
				// missing token with the model's sign-in error, otherwise signed in.
				statusLabel.Text = !historyOpened ? CopilotSR.HistoryUnavailable : model.Token == null ? model.SignInError : CopilotSR.SignedIn;
				UpdateState();
			}
			catch (Exception ex)
			{
				// Every failure is reported here, because CopilotModule discards the returned
				// task.
				ServiceManager.HandleException(this, ex);
			}
		}

		private async void OnSend(object sender, EventArgs e)
		{
			// Whitespace-only input is ignored and stays in the box.
			string question = inputBox.Text.Trim();
			if (question.Length == 0)
			{
				return;
			}
			CopilotSessionModel session = sessionsBox.SelectedItem as CopilotSessionModel;
			inputBox.Clear();
			// Sending stays disabled during the request. UpdateState at the end enables it again
			// only if the history is open and a token is held.
			sendButton.Enabled = false;
			try
			{
				// With no session selected, the question starts a new session.
				session = session ?? model.History.CreateSession();
				// The send is started before the list is refreshed. The new session and whatever
				// SendAsync has already added then show while the reply is awaited.
				Task<CopilotMessageModel> reply = model.SendAsync(session, question, CancellationToken.None);
				FillSessions(session);
				await reply;
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(this, ex);
			}
			// Runs whether the reply succeeded or failed, so the session is shown again with its
			// final messages.
			FillSessions(session);
			UpdateState();
		}

		private void OnDelete(object sender, EventArgs e)
		{
			if (sessionsBox.SelectedItem is CopilotSessionModel session)
			{
				model.History.DeleteSession(session.Id);
				// After a delete, nothing is selected and the conversation is emptied.
				FillSessions(null);
			}
		}

		private void OnLinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				// The clicked link's text goes to the LinkHandler, and failures are reported
				// rather than thrown.
				container.Resolve<LinkHandler>().Open(e.LinkText);
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(this, ex);
			}
		}

		private void FillSessions(CopilotSessionModel selected)
		{
			sessionsBox.Items.Clear();
			if (historyOpened)
			{
				foreach (CopilotSessionModel session in model.History.Sessions)
				{
					sessionsBox.Items.Add(session);
				}
			}
			// A null argument leaves no session selected.
			sessionsBox.SelectedItem = selected;
			// Called directly so that the conversation follows the list even when no selection
			// change is raised.
			ShowMessages();
		}

		private void ShowMessages()
		{
			conversation.Clear();
			if (!(sessionsBox.SelectedItem is CopilotSessionModel session))
			{
				return;
			}
			var formatter = new MessageFormatter();
			foreach (CopilotMessageModel message in session.Messages)
			{
				bool fromUser = message.Role == ChatMessageRole.User;
				// User messages get UserMessageViewModel. All other roles get MessageViewModel
				// together with their tool calls.
				MessageViewModel view = fromUser ? new UserMessageViewModel(message, formatter) : new MessageViewModel(message, formatter, message.ToolCalls);
				conversation.AppendText((fromUser ? CopilotSR.You : CopilotSR.Assistant) + Environment.NewLine + view.Content + Environment.NewLine);
				if (view.StatusVisible)
				{
					conversation.AppendText(view.Status + Environment.NewLine);
				}
				// A blank line separates each message from the next.
				conversation.AppendText(Environment.NewLine);
			}
		}

		private void UpdateState()
		{
			newButton.Enabled = deleteButton.Enabled = historyOpened;
			// Sending needs both an open history and a token. New and Delete need only the
			// history.
			inputBox.Enabled = sendButton.Enabled = historyOpened && model.Token != null;
		}
	}
}

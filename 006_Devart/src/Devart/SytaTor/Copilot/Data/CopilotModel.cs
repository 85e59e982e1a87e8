using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CopilotSessionHistory;
using Devart.Shell;
using Devart.SytaTor.Copilot.Client;
using Devart.SytaTor.Copilot.Data.Chat;
using Devart.SytaTor.Copilot.Data.Prompts;
using Devart.SytaTor.Copilot.History;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.Copilot.ViewModel;

namespace Devart.SytaTor.Copilot.Data
{
	/// <summary>
	/// The assistant's chat. No chat runs without the service's token: the sign-in's, or one
	/// handed over as the client takes one. A question goes to the service with the session's
	/// messages and the context's tools; each tool the service calls is answered from the
	/// metadata providers and sent back, until the service replies. The question and the reply
	/// are kept in the session's history.
	/// </summary>
	public abstract class CopilotModel
	{
		private readonly IIocContainer container;

		protected CopilotModel(IIocContainer container)
		{
			this.container = container;
			History = new SessionHistoryManager(container);
		}

		/// <summary>
		/// The service's assistant the requests ask for.
		/// </summary>
		protected abstract string Assistant { get; }

		internal SessionHistoryManager History { get; }

		public CopilotContext Context { get; set; }

		public string Token { get; set; }

		/// <summary>
		/// The message of the last refused sign-in; null after one that passed.
		/// </summary>
		public string SignInError { get; private set; }

		public async Task<bool> SignInAsync()
		{
			var licenseManager = container.Resolve<LicenseManagerModel>();
			try
			{
				Token = await licenseManager.LogInAsync();
				SignInError = null;
			}
			catch (LogInException ex)
			{
				SignInError = licenseManager.GetErrorMessage(ex.ErrorCode);
			}
			return Token != null;
		}

		/// <summary>
		/// Asks the question in the session (the first one names it); gives the reply.
		/// </summary>
		public async Task<CopilotMessageModel> SendAsync(CopilotSessionModel session, string question, CancellationToken cancellationToken)
		{
			if (Token == null)
			{
				throw new InvalidOperationException(CopilotSR.SignInRequired);
			}
			if (session.Messages.Count == 0)
			{
				session.Name = question;
			}
			session.AddMessage(ChatMessageRole.User, question);
			List<ICopilotChatTool> tools = container.Resolve<ICopilotToolsProvider>().GetTools(Context).ToList();
			var messages = new List<ChatMessage> { new SystemChatMessage(new ChatMessageContent(container.Resolve<PromptStorage>().GetSystemPrompt(Context))) };
			foreach (CopilotMessageModel message in session.Messages)
			{
				var content = new ChatMessageContent(message.Text);
				messages.Add(message.Role == ChatMessageRole.User ? new UserChatMessage(content) : new AssistantChatMessage(content));
			}
			CopilotChatClient client = container.Resolve<AiAssistantClientFactory>().Create(Token);
			var toolCalls = new List<ChatToolCallInfo>();
			while (true)
			{
				var request = new ChatRequest { ConversationId = session.Id, Assistant = Assistant, Messages = messages.ToArray() };
				foreach (ICopilotChatTool tool in tools)
				{
					request.Tools.Add(new ChatTool { Name = tool.Name, Description = tool.Description });
				}
				ChatCompletion completion = (await client.CompleteChatAsync(request)).Completion;
				if (completion.ToolCalls == null || completion.ToolCalls.Count == 0)
				{
					CopilotMessageModel reply = session.AddMessage(ChatMessageRole.Assistant, string.Concat((completion.Content ?? new ChatMessageContent()).Select(p => p.Text)));
					toolCalls.ForEach(reply.ToolCalls.Add);
					return reply;
				}
				messages.Add(new AssistantChatMessage(completion.Content ?? new ChatMessageContent(), completion.ToolCalls));
				foreach (ChatToolCall call in completion.ToolCalls)
				{
					cancellationToken.ThrowIfCancellationRequested();
					messages.Add(new ToolChatMessage(call.Id, new ChatMessageContent(await CallToolAsync(tools, call, toolCalls, cancellationToken))));
				}
			}
		}

		/// <summary>
		/// The tool's answer to the call; a tool that fails answers with its error, so that the
		/// service sees it.
		/// </summary>
		private static async Task<string> CallToolAsync(List<ICopilotChatTool> tools, ChatToolCall call, List<ChatToolCallInfo> toolCalls, CancellationToken cancellationToken)
		{
			ICopilotChatTool tool = tools.FirstOrDefault(t => t.Name == call.ToolName);
			if (tool == null)
			{
				return string.Format(CopilotSR.UnknownTool, call.ToolName);
			}
			toolCalls.Add(new ChatToolCallInfo(tool));
			try
			{
				return await tool.InvokeAsync(call.ToolArguments, cancellationToken);
			}
			catch (Exception ex) when (!(ex is OperationCanceledException))
			{
				return ex.Message;
			}
		}
	}
}

/*
 * Runs the chat client against a CopilotService started on a free local port for each test. The
 * tests cover plain and streamed completions, tool calls and refused logins. The constructor finds
 * a free port by binding a listener to port 0, releases it and starts the service there; the
 * client is built on the service's address. Request builds each call with a new conversation id,
 * the sql assistant and one Columns tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Devart.SytaTor.Copilot.Client;
using Devart.SytaTor.Copilot.Data.Chat;
using Stubs;
using Xunit;

namespace SytaTor.Tests.Copilot
{
    public class CopilotChatClientTests : IDisposable
    {
        private readonly CopilotService service;
        private readonly CopilotChatClient client;

        public CopilotChatClientTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the system choose; the chosen port is read before the listener stops.
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            service = new CopilotService($"http://127.0.0.1:{port}/");
            service.Start();
            client = new CopilotChatClient(service.BaseAddress, "token");
        }

        public void Dispose() => service.Dispose();

        /// <summary>
        /// Tools is filled by a collection initializer, which adds to the collection the request
        /// already holds.
        /// </summary>
        private static ChatRequest Request(params ChatMessage[] messages) => new ChatRequest
        {
            ConversationId = Guid.NewGuid(),
            Assistant = "sql",
            Messages = messages,
            Tools = { new ChatTool { Name = "Columns", Description = "Returns columns names" } }
        };

        [Fact]
        public async Task CompletionAsksForTheToolThenAnswersFromItsResult()
        {
            var question = new UserChatMessage(new ChatMessageContent("columns of EMP"));
            // With a tool offered, the first turn ends in a tool call whose arguments are the
            // user's text.
            var first = (await client.CompleteChatAsync(Request(question))).Completion;

            Assert.Equal(ChatFinishReason.ToolCalls, first.FinishReason);
            var call = Assert.Single(first.ToolCalls);
            Assert.Equal("Columns", call.ToolName);
            Assert.Equal("columns of EMP", call.ToolArguments);

            // The second turn sends the question, the assistant's turn carrying the tool calls,
            // and the tool's result tied to the call's Id.
            var answer = (await client.CompleteChatAsync(Request(question,
                new AssistantChatMessage(new ChatMessageContent(), first.ToolCalls),
                new ToolChatMessage(call.Id, new ChatMessageContent("EMPNO, ENAME")) { Elapsed = TimeSpan.FromSeconds(1) }))).Completion;

            Assert.Equal(ChatFinishReason.Stop, answer.FinishReason);
            Assert.Equal("sql", answer.Model);
            // The answer's model is the assistant name that was sent, and its text is the tool
            // result with its role in front.
            Assert.Equal("Tool: EMPNO, ENAME", answer.Content[0].Text);
        }

        [Fact]
        public async Task StreamedCompletionSendsTextPiecesAndToolCalls()
        {
            var updates = new List<StreamingChatCompletionUpdate>();
            var request = Request(new SystemChatMessage(new ChatMessageContent("You help with SQL")),
                new UserChatMessage(new ChatMessageContent(new[] {
                    new ChatMessageContentPart(ChatMessageContentPartKind.Text, "list the ", null),
                    new ChatMessageContentPart(ChatMessageContentPartKind.Text, "tables", null) })));
            // The callback keeps each update and completes at once, so updates are collected in
            // the order they arrive.
            await client.CompleteChatStreamingAsync(request, r => { updates.Add(r.Update); return Task.CompletedTask; });

            var call = Assert.Single(updates.SelectMany(u => u.ToolCallUpdates));
            Assert.Equal("Columns", call.ToolName);
            // The two text parts reach the tool as one string, list the tables.
            Assert.Equal("list the tables", call.ToolArgumentsUpdate);
            Assert.Equal(ChatFinishReason.ToolCalls, updates.Last().FinishReason);

            updates.Clear();
            request.Tools.Clear();
            // Without tools, the same request is answered with text in more than two pieces, which
            // join to the user's text with its role in front.
            await client.CompleteChatStreamingAsync(request, r => { updates.Add(r.Update); return Task.CompletedTask; });

            Assert.True(updates.Count > 2);
            Assert.Equal("User: list the tables", string.Concat(updates.SelectMany(u => u.ContentUpdate).Select(p => p.Text)));
            Assert.Equal(ChatFinishReason.Stop, updates.Last().FinishReason);
        }

        [Fact]
        public async Task RefusedLoginEndsAsLogInExceptionWithItsCode()
        {
            var ex = await Assert.ThrowsAsync<LogInException>(() => client.LoginAsync(new LogInRequest { LicenseNumber = "X-1" }));
            Assert.Equal(LogInErrorCode.InvalidLicenseNumber, ex.ErrorCode);

            // With the service stopped, the same login fails to connect instead.
            service.Dispose();
            ex = await Assert.ThrowsAsync<LogInException>(() => client.LoginAsync(new LogInRequest { LicenseNumber = "X-1" }));
            Assert.Equal(LogInErrorCode.ServerConnectionFailure, ex.ErrorCode);
        }
    }
}

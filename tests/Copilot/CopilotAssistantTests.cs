using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CopilotSessionHistory;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Data.Chat;
using Devart.SytaTor.Copilot.History;
using Devart.SytaTor.Copilot.View;
using Stubs;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.Copilot
{
    /// <summary>
    /// The assistant over the stand-in service (at the tests' CopilotServiceUrl) and the stand-in
    /// database; the chat history is kept beside the test's settings file.
    /// </summary>
    public class CopilotAssistantTests : StandInDatabase
    {
        private readonly CopilotService service = new CopilotService(new AiAssistantClientFactory().ServiceUrl);
        private readonly IIocContainer container;

        public CopilotAssistantTests()
        {
            container = ServiceManager.GetContainer(Constants.OracleProviderId);
            // Set in the constructor, ahead of every test body that opens a history, so each
            // test's sessions land under its own Dir.
            SettingsFile.FileName = Path.Combine(Dir, "settings.xml");
            service.Start();
        }

        public override void Dispose()
        {
            // The history is closed and the token cleared before the service stops, so the next
            // test starts from a model with no token and no open history.
            container.Resolve<CopilotModel>().History.Dispose();
            container.Resolve<CopilotModel>().Token = null;
            service.Dispose();
            base.Dispose();
        }

        [Fact]
        public void SessionsSavedToTheHistoryAreListedAfterReopeningIt()
        {
            // The first manager is disposed at the end of its block before the second one opens
            // the same history.
            using (var history = new SessionHistoryManager(container))
            {
                history.OpenHistory();
                // The session is renamed after its message is added, so the reopened history must
                // hold the later name as well as the message.
                CopilotSessionModel first = history.CreateSession("first");
                first.AddMessage(ChatMessageRole.User, "list the tables");
                first.Name = "tables";
                // The second session is created and deleted at once; Single below then proves that
                // a deleted session is not listed.
                history.DeleteSession(history.CreateSession("second").Id);
            }
            using (var reopened = new SessionHistoryManager(container))
            {
                Assert.Equal(ChatHistoryStatus.Opened, reopened.OpenHistory());
                CopilotSessionModel session = Assert.Single(reopened.Sessions);
                Assert.Equal("tables", session.Name);
                Assert.Equal("list the tables", session.Messages.Single().Text);
            }
        }

        [Fact]
        public void TheWindowShowsTheRefusedSignInsMessageAndBehindItTheReply()
        {
            // One HR table in ALL_OBJECTS is what the tool call finds; the conversation is later
            // expected to show it as "Schema: HR" and "Table: DEPT".
            Query("INSERT INTO ALL_OBJECTS VALUES ('HR', 'DEPT', 'TABLE', 'VALID');");
            SynchronizationContext context = SynchronizationContext.Current;
            using (var window = new OracleCopilotToolWindow())
            {
                // Mono's WinForms context posts to the thread that made the first one, which an
                // earlier test may have left idle: the window's continuations run on the pool here.
                SynchronizationContext.SetSynchronizationContext(null);
                IDataConnectionSupport connection = Connect().ConnectionSupport;
                // With no token yet, the first show ends at the refused sign-in and puts its text
                // in statusLabel.
                Assert.True(window.ShowAssistantAsync(connection).Wait(30000));

                Assert.Equal(CopilotSR.LogInInvalidLicenseNumber, window.Controls.Find("statusLabel", true).Single().Text);
                var model = container.Resolve<CopilotModel>();
                Assert.Null(model.Token);
                // Behind the sign-in: the model is handed a token, as the client takes one.
                model.Token = "token";
                // The second show, with a token set, goes on past the sign-in to the chat
                // controls.
                Assert.True(window.ShowAssistantAsync(connection).Wait(30000));
                Control[] controls = Descendants(window).ToArray();
                controls.OfType<TextBox>().Single().Text = "which tables are there?";
                controls.OfType<Button>().Single(b => b.Text == CopilotSR.Send).PerformClick();
                RichTextBox conversation = controls.OfType<RichTextBox>().Single();
                // Polls at most 3000 times at 10 ms, about 30 seconds, and stops as soon as
                // "Tool:" appears in the conversation.
                for (int i = 0; i < 3000 && !conversation.Text.Contains("Tool:"); i++)
                {
                    Thread.Sleep(10);
                }

                // Carriage returns are removed so the expected line break matches whether the box
                // reports "\r\n" or "\n".
                Assert.Contains("Tool: Schema: HR\nTable: DEPT", conversation.Text.Replace("\r", string.Empty));
                // The stand-in answers the tool's result with "Tool: <the last message>"; the session keeps both.
                Assert.Equal(new[] { "which tables are there?", "ObjectsNames" }, model.History.Sessions.Single().Messages.Select(m => m.Role == ChatMessageRole.User ? m.Text : m.ToolCalls.Single().Name));
            }
            // Puts back the context saved before the window was made.
            SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>
        /// Depth-first, each control listed before its own children, to any depth.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}

using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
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
            SettingsFile.FileName = Path.Combine(Dir, "settings.xml");
            service.Start();
        }

        public override void Dispose()
        {
            container.Resolve<CopilotModel>().History.Dispose();
            service.Dispose();
            base.Dispose();
        }

        [Fact]
        public async Task TheObjectsNamesToolCallIsAnsweredFromTheDatabaseAndTheSessionKept()
        {
            Query("INSERT INTO ALL_OBJECTS VALUES ('HR', 'DEPT', 'TABLE', 'VALID'), ('HR', 'EMP_V', 'VIEW', 'VALID');");
            IDataConnectionSupport connection = Connect().ConnectionSupport;
            connection.Open();
            var model = container.Resolve<CopilotModel>();
            model.Context = new CopilotContext(container, connection);
            model.Token = "token";
            model.History.OpenHistory();

            CopilotMessageModel reply = await model.SendAsync(model.History.CreateSession(), "which tables are there?", CancellationToken.None);

            // The stand-in answers the tool's result with "Tool: <the last message>".
            Assert.Equal("Tool: Schema: HR\nTable: DEPT\nView: EMP_V", reply.Text);
            Assert.Equal("ObjectsNames", reply.ToolCalls.Single().Name);
            model.History.Close();
            using (var reopened = new SessionHistoryManager(container))
            {
                reopened.OpenHistory();
                CopilotSessionModel session = Assert.Single(reopened.Sessions);
                Assert.Equal("which tables are there?", session.Name);
                Assert.Equal(new[] { "which tables are there?", reply.Text }, session.Messages.Select(m => m.Text));
            }
        }

        [Fact]
        public void SessionsSavedToTheHistoryAreListedAfterReopeningIt()
        {
            using (var history = new SessionHistoryManager(container))
            {
                history.OpenHistory();
                CopilotSessionModel first = history.CreateSession("first");
                first.AddMessage(ChatMessageRole.User, "list the tables");
                first.Name = "tables";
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
        public void TheWindowShowsTheRefusedSignInsMessage()
        {
            SynchronizationContext context = SynchronizationContext.Current;
            using (var window = new OracleCopilotToolWindow())
            {
                // Mono's WinForms context posts to the thread that made the first one, which an
                // earlier test may have left idle: the window's continuations run on the pool here.
                SynchronizationContext.SetSynchronizationContext(null);
                Task shown = window.ShowAssistantAsync(null);
                shown.Wait(30000);

                Assert.Equal(CopilotSR.LogInInvalidLicenseNumber, window.Controls.Find("statusLabel", true).Single().Text);
                Assert.Null(container.Resolve<CopilotModel>().Token);
            }
            SynchronizationContext.SetSynchronizationContext(context);
        }
    }
}

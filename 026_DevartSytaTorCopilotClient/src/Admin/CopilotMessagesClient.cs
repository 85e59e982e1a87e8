/*
 * Forwards a MessagesRequest filter to the Client of its ClientBase and returns the resulting
 * MessageRecord array task unchanged.
 */
using System.Threading.Tasks;
using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin
{
    public class CopilotMessagesClient(string url, string apiKey) : ClientBase<IMessagesClient>(url, apiKey), IMessagesClient
    {
        public Task<MessageRecord[]> GetAsync(MessagesRequest logRequest)
        {
            return Client.GetAsync(logRequest);
        }
    }
}

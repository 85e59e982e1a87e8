/*
 * Forwards a MessagesFeedbackRequest query to the Client of its ClientBase and returns the
 * MessageFeedbackRecord array task unchanged.
 */
using System.Threading.Tasks;

namespace Devart.SytaTor.Copilot.Client.Admin
{
    public class CopilotMessagesFeedbackClient : ClientBase<IMessagesFeedbackClient>, IMessagesFeedbackClient
	{
		public Task<MessageFeedbackRecord[]> GetAsync(MessagesFeedbackRequest request)
		{
			return Client.GetAsync(request);
		}

		public CopilotMessagesFeedbackClient(string url, string apiKey) : base(url, apiKey)
		{
		}
	}
}

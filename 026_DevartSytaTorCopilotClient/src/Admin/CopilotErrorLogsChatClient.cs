/*
 * Forwards an ErrorLogsRequest query to the Client of its ClientBase and returns the
 * ErrorLogRecord array task as is.
 */
using System.Threading.Tasks;

namespace Devart.SytaTor.Copilot.Client.Admin
{
	public class CopilotErrorLogsChatClient : ClientBase<IErrorLogsClient>, IErrorLogsClient
	{
		public CopilotErrorLogsChatClient(string url, string apiKey) : base(url, apiKey)
		{
		}

		public Task<ErrorLogRecord[]> GetAsync(ErrorLogsRequest logRequest)
		{
			return Client.GetAsync(logRequest);
		}
	}
}

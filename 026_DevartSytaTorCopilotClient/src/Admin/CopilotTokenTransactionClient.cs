/*
 * Forwards a TokenTransactionsRequest to the Client of its ClientBase and returns the
 * TokenTransactionRecord array task unchanged.
 */
using System.Threading.Tasks;

namespace Devart.SytaTor.Copilot.Client.Admin
{
	public class CopilotTokenTransactionClient : ClientBase<ITokenTransactionClient>, ITokenTransactionClient
	{
		public CopilotTokenTransactionClient(string url, string apiKey) : base(url, apiKey)
		{
		}

		public Task<TokenTransactionRecord[]> GetAsync(TokenTransactionsRequest request)
		{
			return Client.GetAsync(request);
		}
	}
}

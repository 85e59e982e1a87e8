/*
 * Forwards token balance queries and top-ups to the Client of its ClientBase. Both take a
 * TokenBalanceRequest and resolve to a TokenBalance, and the top-up marks its request as a Refit
 * body.
 */
using System.Threading.Tasks;
using Devart.SytaTor.Copilot.Data;
using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin
{
	public class CopilotTokenBalanceClient : ClientBase<ITokenBalanceClient>, ITokenBalanceClient
	{
		public CopilotTokenBalanceClient(string url, string apiKey) : base(url, apiKey)
		{
		}

		public Task<TokenBalance> GetAsync(TokenBalanceRequest request)
		{
			return Client.GetAsync(request);
		}

		public Task<TokenBalance> TopUpAsync([Body] TokenBalanceRequest request)
		{
			return Client.TopUpAsync(request);
		}
	}
}

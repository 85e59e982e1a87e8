/*
 * Forwards listing and id-based removal of API key records to the Client of its ClientBase,
 * returning each task unchanged.
 */
using System.Threading.Tasks;

namespace Devart.SytaTor.Copilot.Client.Admin
{
	public class CopilotApiKeysClient : ClientBase<IApiKeysClient>, IApiKeysClient
	{
		public CopilotApiKeysClient(string url, string apiKey) : base(url, apiKey)
		{
		}

		public Task<ApiKeyRecord[]> GetAsync()
		{
			return Client.GetAsync();
		}

		public Task RemoveAsync(int id)
		{
			return Client.RemoveAsync(id);
		}
	}
}

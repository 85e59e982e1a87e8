/*
 * Forwards list, insert, update and remove calls for GPT model entries to the Client of its
 * ClientBase. Listing returns GptModelRequest objects, the same type used as the insert and update
 * payload.
 */
using System.Threading.Tasks;
using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin
{
	public class CopilotGptModelsClient : ClientBase<IGptModelsClient>, IGptModelsClient
	{
		public CopilotGptModelsClient(string url, string apiKey) : base(url, apiKey)
		{
		}

		public Task<GptModelRequest[]> GetAsync()
		{
			return Client.GetAsync();
		}

		public Task InsertAsync(GptModelRequest model)
		{
			return Client.InsertAsync(model);
		}

		public Task RemoveAsync(int id)
		{
			return Client.RemoveAsync(id);
		}

		public Task UpdateAsync(int id, GptModelRequest model)
		{
			return Client.UpdateAsync(id, model);
		}
	}
}

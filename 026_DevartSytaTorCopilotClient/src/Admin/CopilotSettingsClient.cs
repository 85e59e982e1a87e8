/*
 * Reads and writes a single SettingsRecord by forwarding GetAsync and UpdateAsync to the Client of
 * its ClientBase; UpdateAsync takes the whole record.
 */
using System.Threading.Tasks;

namespace Devart.SytaTor.Copilot.Client.Admin
{
	public class CopilotSettingsClient : ClientBase<ISettingsClient>, ISettingsClient
	{
		public Task<SettingsRecord> GetAsync()
		{
			return Client.GetAsync();
		}

		public CopilotSettingsClient(string url, string apiKey) : base(url, apiKey)
		{
		}

		public Task UpdateAsync(SettingsRecord settings)
		{
			return Client.UpdateAsync(settings);
		}
	}
}

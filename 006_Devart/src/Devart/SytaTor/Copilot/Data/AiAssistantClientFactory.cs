using System.Configuration;
using Devart.SytaTor.Copilot.Client;

namespace Devart.SytaTor.Copilot.Data
{
	/// <summary>
	/// Makes the clients of the assistant's service, at the address of the CopilotServiceUrl
	/// application setting (this machine by default).
	/// </summary>
	public class AiAssistantClientFactory
	{
		public string ServiceUrl => ConfigurationManager.AppSettings["CopilotServiceUrl"] ?? "http://127.0.0.1:5087/";

		public CopilotChatClient Create(string token)
		{
			return new CopilotChatClient(ServiceUrl, token);
		}
	}
}

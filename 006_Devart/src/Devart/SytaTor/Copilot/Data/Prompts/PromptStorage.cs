using Devart.SytaTor.Copilot.Resources;

namespace Devart.SytaTor.Copilot.Data.Prompts
{
	/// <summary>
	/// The prompts the chat sends the service.
	/// </summary>
	public class PromptStorage
	{
		/// <summary>
		/// The system prompt: what the assistant helps with and the context's current database.
		/// </summary>
		public string GetSystemPrompt(CopilotContext context)
		{
			return string.Format(CopilotSR.SystemPrompt, context.Container.Resolve<IUiResources>().Database, context.Metadata?.Database);
		}
	}
}

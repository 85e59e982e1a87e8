using System.Collections.Generic;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.History;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// The tools the assistant may call in a context.
	/// </summary>
	public interface ICopilotToolsProvider
	{
		IEnumerable<ICopilotChatTool> GetTools(CopilotContext context);
	}
}

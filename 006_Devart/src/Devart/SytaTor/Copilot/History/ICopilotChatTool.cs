using System.Threading;
using System.Threading.Tasks;

namespace Devart.SytaTor.Copilot.History
{
	/// <summary>
	/// A tool the assistant may call: InvokeAsync answers a call's arguments (a JSON object of the
	/// tool's parameters) with a text.
	/// </summary>
	public interface ICopilotChatTool
	{
		string Name { get; }

		/// <summary>
		/// What the tool does and the arguments it takes, as the service is told.
		/// </summary>
		string Description { get; }

		Task<string> InvokeAsync(string arguments, CancellationToken cancellationToken);
	}
}

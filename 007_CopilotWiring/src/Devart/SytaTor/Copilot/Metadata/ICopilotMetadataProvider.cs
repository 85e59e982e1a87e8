using System.Threading;
using System.Threading.Tasks;
using Devart.Shell.Common;
using Devart.SytaTor.Copilot.Data;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// Answers the metadata tools: each kind of declaration (a tool's key) by its provider.
	/// </summary>
	public interface ICopilotMetadataProvider
	{
		Task<ObjectMetadataResult> GetMetadataAsync(BitSet declarationType, CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken);
	}
}

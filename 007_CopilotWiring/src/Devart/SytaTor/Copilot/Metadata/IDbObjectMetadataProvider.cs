using System.Threading;
using System.Threading.Tasks;
using Devart.SytaTor.Copilot.Data;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// Answers a tool's call from the context's database.
	/// </summary>
	public interface IDbObjectMetadataProvider
	{
		Task<ObjectMetadataResult> GetMetadataAsync(CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken);
	}
}

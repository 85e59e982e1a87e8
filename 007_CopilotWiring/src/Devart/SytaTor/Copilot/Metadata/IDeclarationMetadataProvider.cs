using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// Finds the declarations a tool's call asks for in the declaration repository.
	/// </summary>
	public interface IDeclarationMetadataProvider
	{
		Task<IEnumerable<IDeclaration>> GetDeclarationsAsync(CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken);
	}
}

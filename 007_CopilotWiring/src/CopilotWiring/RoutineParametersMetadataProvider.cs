using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete;

namespace CopilotWiring
{
	/// <summary>
	/// The parameters of the procedure or function the objectName argument names.
	/// </summary>
	internal sealed class RoutineParametersMetadataProvider : DeclarationMetadataProvider
	{
		public RoutineParametersMetadataProvider(IIocContainer container, BitSet database)
			: base(container, CodeContexts.ParametersList, database | DeclarationType.Routine, DeclarationType.Parameter)
		{
		}
	}
}

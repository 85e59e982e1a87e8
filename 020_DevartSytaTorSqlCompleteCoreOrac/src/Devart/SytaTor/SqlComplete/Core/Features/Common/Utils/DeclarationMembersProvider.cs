/*
 * Loads a composite declaration's members from the repository through one loader made for the
 * environment's connection. Package-level objects and parameters come first, then the parameters
 * of each procedure or function found among them.
 */
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Utils
{
	public class DeclarationMembersProvider : IDeclarationMembersProvider
	{
		private readonly IIocContainer container;

		public DeclarationMembersProvider(IIocContainer container)
		{
			this.container = container;
		}

		public void UpdateDeclaration(ISqlCompleteEnvironmentDescriptor environment, IDeclaration declaration)
		{
			ICompositeDeclaration composite = declaration as ICompositeDeclaration;
			// Non-composite declarations return before any loader is created.
			if (composite == null)
			{
				return;
			}
			IIncompletesStorage loader = container.Resolve<IDeclarationRepository>().CreateLoader(environment.ConnectionSupport);
			BitSet types = DeclarationType.PackageLevelObjects | DeclarationType.Parameter;
			composite.LoadMembers(types, loader);
			// Only one level deeper is loaded: members of these routines other than parameters are
			// not requested.
			foreach (IDeclaration member in composite.Members.GetMembersByMask(DeclarationType.Procedure | DeclarationType.Function))
			{
				ICompositeDeclaration routine = member as ICompositeDeclaration;
				if (routine != null)
				{
					routine.LoadMembers(DeclarationType.Parameter, loader);
				}
			}
		}
	}
}

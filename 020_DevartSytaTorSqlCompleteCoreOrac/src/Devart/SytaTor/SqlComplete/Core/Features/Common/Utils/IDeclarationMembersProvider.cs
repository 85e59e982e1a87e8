using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Utils
{
	public interface IDeclarationMembersProvider
	{
		/// <summary>
		/// Loads the members of the declaration and of its members (routines and their
		/// parameters) from the environment's connection.
		/// </summary>
		void UpdateDeclaration(ISqlCompleteEnvironmentDescriptor environment, IDeclaration declaration);
	}
}

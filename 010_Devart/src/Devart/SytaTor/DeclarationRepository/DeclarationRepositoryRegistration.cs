using Devart.Shell;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// The declaration repository (one for the program), the server's kinds and the renderer.
	/// </summary>
	[IocRegistration]
	internal class DeclarationRepositoryRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			builder.RegisterSingletone<DeclarationRepository, IDeclarationRepository>();
			builder.RegisterSingletone<TypesTree, IServerTypesTree>();
			builder.RegisterSingletone<DeclarationRenderer, IDeclarationRenderer>();
		}
	}
}

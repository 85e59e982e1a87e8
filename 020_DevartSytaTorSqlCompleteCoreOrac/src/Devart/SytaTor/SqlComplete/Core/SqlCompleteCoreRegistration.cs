using Devart.Shell;

namespace Devart.SytaTor.SqlComplete.Core
{
	/// <summary>
	/// The completion core's own services in the root container; the language's implementations
	/// are registered by its module.
	/// </summary>
	[IocRegistration]
	internal class SqlCompleteCoreRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			builder.RegisterSingletone<ProviderSyntaxSchemaWrapper, SyntaxSchemaWrapper>();
		}
	}
}

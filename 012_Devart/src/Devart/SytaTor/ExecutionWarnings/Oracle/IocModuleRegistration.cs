using Devart.SytaTor.ExecutionListener.Interfaces;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Registers, in the Oracle provider's container, the warnings parser and the Oracle lexer that
	/// it and the other Oracle parts resolve.
	/// </summary>
	[IocRegistration]
	internal class IocModuleRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			IIocContainerBuilder oracle = builder.CreateContainer(Constants.OracleProviderId);
			oracle.Register<OracleExecutionWarningsParser, IExecutionWarningsParser>();
			oracle.RegisterSingletone<OracleTokenSourceProvider, ITokenSourceProvider>();
			oracle.RegisterSingletone<OracleSyntaxSchema, ISyntaxSchema>();
		}
	}
}

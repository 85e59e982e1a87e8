/*
 * Registers as singletons the services the Copilot feature resolves here, mapping each
 * implementation to the type it is resolved as.
 */
using CopilotWiring;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Data.Prompts;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.Copilot.Oracle.Resources;
using Devart.SytaTor.Copilot.Resources;
using Devart.SytaTor.Copilot.ViewModel;
using Devart.Shell;
using System.Diagnostics.CodeAnalysis;

namespace Devart.SytaTor.Copilot.Oracle
{
	[IocRegistration]
	internal class IocModuleRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			// The first type argument is the implementation and the second the service type.
			// Several types register under themselves.
			builder.RegisterSingletone<LicenseManagerModel, LicenseManagerModel>();
			// Resolving CopilotModel yields OracleCopilotDataModel, and with it the
			// "OracleAssistant" assistant name.
			builder.RegisterSingletone<OracleCopilotDataModel, CopilotModel>();
			builder.RegisterSingletone<AiAssistantClientFactory, AiAssistantClientFactory>();
			// These contracts back the wiring in this assembly. IDeclarationFormatter is what
			// SynonymMetadataProvider resolves when formatting.
			builder.RegisterSingletone<CopilotMetadataProvider, ICopilotMetadataProvider>();
			builder.RegisterSingletone<CopilotToolsProvider, ICopilotToolsProvider>();
			builder.RegisterSingletone<DefaultDeclarationFormatter, IDeclarationFormatter>();
			builder.RegisterSingletone<DbObjectTypeConverter, IDbObjectTypeConverter>();
			builder.RegisterSingletone<PromptStorage, PromptStorage>();
			builder.RegisterSingletone<DefaultNameMapFactory, IDefaultNameMapFactory>();
			builder.RegisterSingletone<OracleUiResources, IUiResources>();
			builder.RegisterSingletone<LinkHandler, LinkHandler>();
		}
	}
}

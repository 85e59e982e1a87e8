/*
 * Binds Oracle implementations into the IoC container under the interfaces, base types and names
 * that shared code resolves. Oracle subclasses are registered under core base types such as
 * SmartTagTextGenerator, NameGenerator and DeclarationMembersSearchStrategy, so code asking for
 * the base gets Oracle behaviour. Some bindings use RegisterSingletone and the rest Register; what
 * each means for instance lifetime is decided by the container. The class is marked with
 * IocRegistration and also listed by ExportModule.GetExports.
 */
using Devart.SytaTor.SqlComplete.Core.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Utils;
using Devart.SytaTor.SqlComplete.Core.Features.Highlight;
using Devart.SytaTor.SqlComplete.Core.Features.MemberList;
using Devart.SytaTor.SqlComplete.Core.Features.ParameterInfo;
using Devart.SytaTor.SqlComplete.Core.Features.QuickInfo;
using Devart.SytaTor.SqlComplete.Core.Features.Refactoring;
using Devart.SytaTor.SqlComplete.Core.Oracle.ContextDetection;
using Devart.SytaTor.SqlComplete.Core.Oracle.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Oracle.Features.CodeCompletion.ContextHelpers;
using Devart.SytaTor.SqlComplete.Core.Oracle.Features.Navigation;
using Devart.SytaTor.SqlComplete.Core.Oracle.Search;
using Devart.SytaTor.SqlComplete.Core.Search;
using Devart.Shell;

using System.Collections.Generic;

using Devart.SytaTor.SqlComplete.Core.Oracle.Features.SmartTag;

using Devart.SytaTor.SqlComplete.Core.Features.SmartTag;

using Devart.SytaTor.SqlComplete.Core.Features.Common;



using Devart.SytaTor.SqlComplete.Core.Features.AutoFormat;


namespace Devart.SytaTor.SqlComplete.Core.Oracle
{
	[IocRegistration]
	internal class IocModuleRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			builder.RegisterSingletone<OracleCodeContextsFactory, ICodeContextsFactory>();
			builder.Register<OracleDeclarationResolver, IDeclarationResolver>();
			// Replacing these base types is what routes searches and smart tag generation through
			// OracleSearchTreeBuilder, OracleSearchStrategy and OracleSmartTagTextGenerator.
			builder.Register<OracleSearchTreeBuilder, SearchTreeBuilder>();
			// LocalOwners is registered under its own type, so it is resolved by its concrete
			// class.
			builder.Register<LocalOwners, LocalOwners>();
			builder.Register<OracleSearchStrategy, DeclarationMembersSearchStrategy>();
			builder.Register<OracleSmartTagTextGenerator, SmartTagTextGenerator>();
			builder.Register<RefactoringEngine, IRefactoringEngine>();
			builder.Register<OracleNameGenerator, NameGenerator>();
			builder.Register<ParameterInfoContentGenerator, IParameterInfoContentGenerator>();
			// Several providers share ISqlCompleteViewModelProvider, so each is registered under
			// its own name string, and lookups must use that exact name.
			builder.Register<OracleSmartTagViewModelProvider, ISqlCompleteViewModelProvider>("SmartTagViewModelProvider");
			builder.Register<OracleNavigationViewModelProvider, ISqlCompleteViewModelProvider>("NavigationViewModelProvider");
			builder.Register<ParameterInfoViewModelProvider, ISqlCompleteViewModelProvider>("ParameterInfoViewModelProvider");
			builder.Register<MemberListViewModelProvider, ISqlCompleteViewModelProvider>("MemberListViewModelProvider");
			builder.Register<QuickInfoViewModelProvider, ISqlCompleteViewModelProvider>("QuickInfoViewModelProvider");
			// QuickInfoViewModelProvider is bound twice: once as a named view model provider and
			// once, unnamed, as IQuickInfoDataProvider.
			builder.Register<QuickInfoViewModelProvider, IQuickInfoDataProvider>();
			builder.Register<HighlightViewModelProvider, ISqlCompleteViewModelProvider>("HighlightViewModelProvider");
			builder.Register<AutoFormatViewModelProvider, ISqlCompleteViewModelProvider>("AutoFormatViewModelProvider");
			builder.RegisterSingletone<OracleHighlightBlocksContainer, IHighlightBlocksContainer>();
			builder.RegisterSingletone<DeclarationMembersProvider, IDeclarationMembersProvider>();
			builder.RegisterSingletone<OracleDeclarationsPriorityManager, IDeclarationsPriorityManager>();
			// The full namespace selects the core KeywordComparer as the comparer for completion
			// items.
			builder.RegisterSingletone<Devart.SytaTor.SqlComplete.Core.Features.Common.KeywordComparer, IComparer<ICompletionItem>>();
			builder.RegisterSingletone<OracleContextHelperFactory, IContextHelperFactory>();
		}
	}
}

using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces;
using Devart.SytaTor.SqlComplete.Core.Search;

namespace Devart.SytaTor.SqlComplete.Core.Features.MemberList
{
	/// <summary>
	/// The member list at a caret: the items the resolver finds for the context, and the text a
	/// chosen item inserts in place of the typed prefix.
	/// </summary>
	public class MemberListViewModelProvider : ISqlCompleteViewModelProvider
	{
		private readonly IIocContainer container;
		private readonly ISqlCompleteEnvironmentDescriptor environment;
		private EntireContext context;

		public MemberListViewModelProvider(IIocContainer container, ISqlCompleteEnvironmentDescriptor environment)
		{
			this.container = container;
			this.environment = environment;
			Items = new List<ICompletionItem>();
		}

		public IList<ICompletionItem> Items { get; private set; }

		/// <summary>
		/// The typed part the chosen item replaces.
		/// </summary>
		public string Prefix => context?.Prefix ?? string.Empty;

		public void Initialize(EntireContext context)
		{
			this.context = context;
			Items = new List<ICompletionItem>();
			if (context?.CodeContext == null)
			{
				return;
			}
			IIncompletesStorage loader = container.Resolve<IDeclarationRepository>().CreateLoader(environment.ConnectionSupport);
			Items = container.Resolve<IDeclarationResolver>(environment).GetCompletionItems(context, loader) ?? new List<ICompletionItem>();
		}

		public CompletionResult Complete(ICompletionItem item)
		{
			var settings = new GenerationSettings();
			settings.SetValue("DefaultOwners", environment.GetDefaultOwners(context.Position));
			settings.SetValue("CodeContext", context.CodeContext);
			settings.SetValue("InputName", context.InputName);
			settings.SetValue("LocalDeclarations", context.LocalDeclarations);
			return container.Resolve<NameGenerator>().Generate(item, settings);
		}
	}
}

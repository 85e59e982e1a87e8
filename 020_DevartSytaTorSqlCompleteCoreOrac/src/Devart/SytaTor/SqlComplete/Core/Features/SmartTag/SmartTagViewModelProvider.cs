using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Common.Settings;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Utils;
using Devart.SytaTor.SqlComplete.Core.Search;
using Devart.SytaTor.SqlComplete.EntitySystem;

namespace Devart.SytaTor.SqlComplete.Core.Features.SmartTag
{
	/// <summary>
	/// The smart tag at a caret: its type comes from the context, its declarations are the ones
	/// the name before the caret means; Expand gives the text that replaces a span.
	/// </summary>
	public class SmartTagViewModelProvider : ISqlCompleteViewModelProvider
	{
		protected readonly ISqlCompleteEnvironmentDescriptor environment;
		protected readonly SmartTagTextGenerator textGenerator;
		protected readonly ICodeFormatter formatter;
		protected readonly IDeclarationMembersProvider dataProvider;
		private readonly IIocContainer container;
		private EntireContext context;

		public SmartTagViewModelProvider(IIocContainer container, ISqlCompleteEnvironmentDescriptor environment, IStringListEx lines)
		{
			this.container = container;
			this.environment = environment;
			textGenerator = container.Resolve<SmartTagTextGenerator>(lines, environment);
			formatter = container[environment.FactoryId].Resolve<ICodeFormatter>();
			dataProvider = container.Resolve<IDeclarationMembersProvider>();
		}

		/// <summary>
		/// The tag at the caret; null when the context allows none or its name means nothing.
		/// </summary>
		public SmartTagInfo TagInfo { get; private set; }

		public void Initialize(EntireContext context)
		{
			this.context = context;
			TagInfo = null;
			if (context?.CodeContext == null || string.IsNullOrEmpty(context.Prefix))
			{
				return;
			}
			int tagType = SqlCompleteExtensionUtils.GetSmartTagType(context.CodeContext);
			if (tagType == 0)
			{
				return;
			}
			string[] names = context.InputName.Concat(new[] { context.Prefix }).ToArray();
			IIncompletesStorage loader = container.Resolve<IDeclarationRepository>().CreateLoader(environment.ConnectionSupport);
			IList<IDeclaration> declarations = container.Resolve<IDeclarationResolver>(environment).FindDeclarations(names, context.Position,
				environment.LegalScopes, environment.GetDefaultOwners(context.Position), context.CodeContext.TypeFilter, loader, context.CodeContext)
				.Where(d => string.Equals(d.Name, context.Prefix, StringComparison.OrdinalIgnoreCase)).ToList();
			if (declarations.Count > 0)
			{
				TagInfo = new SmartTagInfo(tagType, declarations, context.Position);
			}
		}

		/// <summary>
		/// The span to replace and its new text; null when there is no tag or it gives no text.
		/// </summary>
		public TextChange Expand()
		{
			if (TagInfo == null)
			{
				return null;
			}
			(TextSpan span, string text) = Expand(TagInfo, context);
			return text == null ? null : new TextChange(span, text);
		}

		protected virtual (TextSpan, string) Expand(SmartTagInfo tagInfo, EntireContext context)
		{
			CompletionResult result = textGenerator.GenerateText(tagInfo.TagType, tagInfo.DeclarationList, context);
			if (result == null)
			{
				return (TextSpan.Empty, null);
			}
			return (new TextSpan(context.SyntaxContext.Start, context.SyntaxContext.End), result.Text);
		}
	}
}

using System.Linq;

using Devart.SytaTor.LanguageService.Parsing;
using Devart.SytaTor.SqlComplete.Core.Features;
using Devart.SytaTor.SqlComplete.Core.Features.SmartTag;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Formatter;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Common.Settings;
using Devart.SytaTor.SqlComplete.EntitySystem;
using Devart.SytaTor.SqlComplete.Workspace;
using Devart.Shell;

#nullable enable

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Features.SmartTag
{
    /// <summary>
    /// Represents a provider that initializes and generates view models for the Smart Tag feature in the Oracle SQL editor.
    /// </summary>
    internal class OracleSmartTagViewModelProvider : Devart.SytaTor.SqlComplete.Core.Features.SmartTag.SmartTagViewModelProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OracleSmartTagViewModelProvider"/> class.
        /// </summary>
        /// <param name="container">The IoC container.</param>
        /// <param name="environment">The SQL complete environment.</param>
        /// <param name="textHelper">The text helper.</param>
        public OracleSmartTagViewModelProvider(IIocContainer container, Devart.SytaTor.ISqlCompleteEnvironmentDescriptor environment, IStringListEx textHelper)
            : base(container, environment, textHelper)
        {
        }


        /// <summary>
        /// Expands the specified smart tag information into text for specified statement.
        /// </summary>
        /// <param name="tagInfo">Smart tag information.</param>
        /// <param name="context">The entire SQL completion context.</param>
        /// <returns>The text span and the expanded text, otherwise <see langword="null"/>.</returns>
        protected override (TextSpan, string) Expand(SmartTagInfo tagInfo, EntireContext context)
        {
            // Create and Execute are handled here. Every other tag type goes to the base
            // implementation.
            switch (tagInfo.TagType)
            {
                case DeclarationTagTypes.Create:
                    // FirstOrDefault passes null when the declaration list is empty.
                    dataProvider.UpdateDeclaration(environment, tagInfo.DeclarationList.FirstOrDefault());
                    CompletionResult createResult = textGenerator.GenerateText(tagInfo.TagType, tagInfo.DeclarationList, context);
                    // Replaces everything from the statement start to the end of the syntax
                    // context with the formatted text.
                    return (new TextSpan(context.StatementSpan.Start, context.SyntaxContext.End), formatter.FormatText(createResult.Text));
                case DeclarationTagTypes.Execute:
                    CompletionResult executeResult = textGenerator.GenerateText(tagInfo.TagType, tagInfo.DeclarationList, context);
                    // The span is zero-length, so nothing is replaced. Only the generated text
                    // after the caret offset is inserted at the tag position. For example, with an
                    // offset of 5 the first 5 characters are dropped.
                    return (new TextSpan(tagInfo.Position, tagInfo.Position), executeResult.Text.Substring(executeResult.CaretOffset));
                default:
                    return base.Expand(tagInfo, context);
            }
        }
    }
}

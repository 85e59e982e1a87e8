/*
 * Asks the Oracle context helper for completion proposals directly, with no editor. Detect removes
 * the '|' marker, turns its offset into a (column, line) Point, and calls GetContext with the text
 * and a minimal environment. The tests check the context id, its type filter, the typed qualifier
 * InputName, the prefix, the aliases found and the span of the statement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Core.Collections;
using Devart.SytaTor;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete;
using Devart.SytaTor.SqlComplete.Core;
using Devart.SytaTor.SqlComplete.Core.ContextDetection;
using Devart.SytaTor.SqlComplete.Core.Features.Common;
using Xunit;

namespace SytaTor.Tests.SqlComplete
{
    /// <summary>
    /// The context at the caret ('|' in the text) that the Oracle member list's detector finds.
    /// </summary>
    public class ContextDetectionTests : IsolatedSettings
    {
        public ContextDetectionTests()
        {
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
        }

        private static EntireContext Detect(string textWithCaret)
        {
            int offset = textWithCaret.IndexOf('|');
            string text = textWithCaret.Remove(offset, 1);
            // The line starts after the last '\n' before the caret, or at 0 on the first line.
            // Math.Max keeps the search start from dropping below 0 when the caret is at offset 0.
            int lineStart = text.LastIndexOf('\n', Math.Max(offset - 1, 0)) + 1;
            // For "SELECT 1 FROM dual;\n|SELECT * FROM |" style text, the caret at offset 34
            // follows the '\n' at 19, so lineStart is 20 and the Point is (14, 1).
            var caret = new Point(offset - lineStart, text.Take(offset).Count(c => c == '\n'));
            IContextHelper helper = ServiceManager.Container.Resolve<IContextHelperFactory>()
                .CreateHelper(SqlCompleteFeature.CompletionProposal, new ContextHelperCreationSettings());
            return helper.GetContext(new StringListEx { Text = text }, caret, new Environment());
        }

        [Fact]
        public void AfterFromTheTableSourcesAreOffered()
        {
            EntireContext context = Detect("SELECT 1 FROM dual;\nSELECT * FROM |");
            Assert.Equal(CodeContexts.TableSourceContext, context.CodeContext.Id);
            Assert.True(context.CodeContext.TypeFilter.Contains(DeclarationType.Table | DeclarationType.View | DeclarationType.Function));
            Assert.Empty(context.InputName);
            Assert.Equal(new Point(0, 1), context.StatementSpan.Start);
        }

        [Fact]
        public void AfterAnAliasItsTableColumnsAreOffered()
        {
            EntireContext context = Detect("SELECT e.na| FROM hr.emp e JOIN dept d ON d.id = e.dept_id");
            Assert.Equal(CodeContexts.Column, context.CodeContext.Id);
            // The qualifier comes back upper-cased as "E", while the prefix keeps its typed case
            // "na".
            Assert.Equal(new[] { "E" }, context.InputName);
            Assert.Equal("na", context.Prefix);
            var aliases = context.LocalDeclarations.Cast<IDeclarationReference>().ToDictionary(a => a.Name, a => a.ReferenceText);
            // Aliases map to their table references in upper case, keeping the schema when one was
            // written.
            Assert.Equal(new Dictionary<string, string> { ["E"] = "HR.EMP", ["D"] = "DEPT" }, aliases);
            // With no qualifier, the select list is an expression context.
            Assert.Equal(CodeContexts.Expression, Detect("SELECT | FROM emp").CodeContext.Id);
        }

        [Fact]
        public void AfterAPackageNameInABlockItsMembersAreOffered_CreatePackageBodyAllowsTheSmartTag()
        {
            EntireContext context = Detect("BEGIN\n  NULL;\n  pkg.|\nEND;");
            Assert.Equal(CodeContexts.PackageObjectContext, context.CodeContext.Id);
            Assert.Equal(new[] { "PKG" }, context.InputName);
            Assert.True(context.CodeContext.TypeFilter.Contains(DeclarationType.Function));

            context = Detect("CREATE OR REPLACE PACKAGE BODY pk|");
            Assert.Equal(CodeContexts.PackageBodyObjectContext, context.CodeContext.Id);
            // The detector sets the AllowedSmartTag property on this context.
            Assert.Equal(101, context.CodeContext.GetProperty<int>("AllowedSmartTag"));
        }

        /// <summary>
        /// Gives only what detection needs: the Oracle provider id and a single scope, "test". The
        /// connection, default owners and script state are null, so detection works from the text
        /// alone.
        /// </summary>
        private class Environment : ISqlCompleteEnvironmentDescriptor
        {
            public Guid FactoryId => Constants.OracleProviderId;

            public string ActiveScope => "test";

            public IList<string> LegalScopes => new[] { "test" };

            public IDataConnectionSupport ConnectionSupport => null;

            public IDefaultNameMap GetDefaultOwners(Point caretPosition) => null;

            public ISqlScriptState GetScriptState(Point caretPosition) => null;
        }
    }
}

/*
 * Builds an in-memory scope by hand, with schema HR holding EMP and schema PUBLIC holding a
 * synonym for it, and registers it with the declaration repository. It then drives Oracle name
 * lookup, completion and name generation against that scope. The nested Environment ties the
 * resolver to the registered scope name and to one mutable owner map whose current database owner
 * starts as HR. Tests that change that owner affect every later call in the same test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete;
using Devart.SytaTor.SqlComplete.Core;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Oracle.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Oracle.Search;
using Xunit;

namespace SytaTor.Tests.SqlComplete
{
    /// <summary>
    /// Name search and name generation over a fixture scope: schemas HR (table EMP with two
    /// columns, one of them case-sensitive) and PUBLIC (synonym EMPLOYEES for HR.EMP).
    /// </summary>
    public class SearchTests : IsolatedSettings
    {
        /// <summary>
        /// The constructor's AddScope, ActiveScope and LegalScopes all share this name, so lookups
        /// can see the fixture only while the names match.
        /// </summary>
        private const string Scope = "search-fixture";
        private readonly IIocContainer container;
        private readonly Environment environment = new Environment();
        private readonly ICompositeDeclaration emp;

        public SearchTests()
        {
            // Initialization must come before any GetService call.
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
            container = ServiceManager.GetService<IIocContainer>();
            var hr = new CompositeDeclaration("HR", DeclarationType.Database, null, null);
            emp = new CompositeDeclaration("EMP", DeclarationType.Table, null, null);
            hr.Members.Add(emp);
            emp.Members.Add(new TypedDeclaration("EMPNO", DeclarationType.Column, new DataTypeInfo(null, "NUMBER"), null, null));
            // The mixed-case name is what makes generation quote this column.
            emp.Members.Add(new TypedDeclaration("Name", DeclarationType.Column, new DataTypeInfo(null, "VARCHAR2"), null, null));
            var publicSchema = new CompositeDeclaration("PUBLIC", DeclarationType.Database, null, null);
            // The synonym points at its target through the text HR.EMP and the target kind Table.
            publicSchema.Members.Add(new ReferenceDeclaration("EMPLOYEES", DeclarationType.Synonym, "HR.EMP", DeclarationType.Table, null, null));
            ServiceManager.GetService<IDeclarationRepository>().AddScope(Scope, new IDeclaration[] { hr, publicSchema });
        }

        /// <summary>
        /// The names are the dotted parts of a qualified name, and an empty last part lists every
        /// candidate at that level.
        /// </summary>
        private IList<IDeclaration> Find(BitSet types, params string[] names) =>
            new OracleDeclarationResolver(container, environment).FindDeclarations(names, Point.Empty, environment.LegalScopes, environment.Owners, types, null, null);

        [Fact]
        public void NamesAreFoundQualifiedUnderTheDefaultOwnerAndThroughPublicSynonyms()
        {
            // A bare EMP resolves under the default owner HR.
            Assert.Same(emp, Find(DeclarationType.Table, "EMP").Single());
            // Lowercase parts still match, and so does NAME against the column Name, so lookup
            // ignores case.
            Assert.Same(emp, Find(DeclarationType.Table, "hr", "emp").Single());
            Assert.Equal("Name", Find(DeclarationType.Column, "HR", "EMP", "NAME").Single().Name);
            // Going through the PUBLIC synonym reaches EMP's columns in their member order.
            Assert.Equal(new[] { "EMPNO", "Name" }, Find(DeclarationType.Column, "EMPLOYEES", "").Select(c => c.Name));
            // The synonym is found even though it lives in PUBLIC while the current owner is HR.
            Assert.Equal(new[] { "EMP", "EMPLOYEES" }, Find(DeclarationType.Table | DeclarationType.Synonym, "").Select(d => d.Name).OrderBy(n => n));
            // An unknown column yields an empty list rather than an error.
            Assert.Empty(Find(DeclarationType.Column, "EMP", "SAL"));
        }

        [Fact]
        public void CompletionListsWhatTheContextAllowsStartingWithThePrefixTablesFirst()
        {
            var context = new EntireContext { CodeContext = new TableSourceContext(CodeContexts.TableSourceContext), Prefix = "e" };
            var items = new OracleDeclarationResolver(container, environment).GetCompletionItems(context, null);
            // Items that are not declarations may also be offered, so they are filtered out here.
            // The remaining order puts the table before the synonym.
            Assert.Equal(new[] { "EMP", "EMPLOYEES" }, items.Where(i => i is IDeclaration).Select(i => i.Name));
            Assert.All(items, i => Assert.StartsWith("E", i.Name, StringComparison.OrdinalIgnoreCase));
            context.InputName.Add("HR");
            context.Prefix = string.Empty;
            // Qualifying with HR and clearing the prefix limits completion to HR's members, so the
            // PUBLIC synonym drops out.
            Assert.Equal(new[] { "EMP" }, new OracleDeclarationResolver(container, environment).GetCompletionItems(context, null).Select(i => i.Name));
        }

        [Fact]
        public void GeneratedNamesQualifyOtherSchemasAndQuoteCaseSensitiveNames()
        {
            var generator = new OracleNameGenerator(container);
            var settings = new GenerationSettings();
            settings.SetValue("DefaultOwners", environment.Owners);
            // Because HR is the current owner, EMP needs no qualifier.
            Assert.Equal("EMP", generator.Generate(emp, settings).Text);
            environment.Owners.SetCurrentOwner(DeclarationType.Database, "SCOTT");
            // Once SCOTT is the current owner, HR is no longer the default, so the name is
            // qualified with its schema.
            Assert.Equal("HR.EMP", generator.Generate(emp, settings).Text);
            // Index 1 is the Name column, and it is quoted because of its mixed case.
            Assert.Equal("\"Name\"", generator.Generate(emp.Members.GetMembersOfType(DeclarationType.Column)[1], settings).Text);
        }

        private class Environment : ISqlCompleteEnvironmentDescriptor
        {
            /// <summary>
            /// The resolver reads this map through GetDefaultOwners, ignoring the caret position,
            /// and the tests change it directly.
            /// </summary>
            public readonly NameMap Owners = new NameMap();

            public Environment() => Owners.SetCurrentOwner(DeclarationType.Database, "HR");

            public Guid FactoryId => Devart.SytaTor.Constants.OracleProviderId;

            public string ActiveScope => Scope;

            public IList<string> LegalScopes => new[] { Scope };

            /// <summary>
            /// With no connection, every name comes from the registered scope.
            /// </summary>
            public IDataConnectionSupport ConnectionSupport => null;

            public IDefaultNameMap GetDefaultOwners(Point caretPosition) => Owners;

            public ISqlScriptState GetScriptState(Point caretPosition) => null;
        }

        private class NameMap : IDefaultNameMap
        {
            private readonly Dictionary<BitSet, string> owners = new Dictionary<BitSet, string>();

            public void SetCurrentOwner(BitSet type, string owner) => owners[type] = owner;

            /// <summary>
            /// Comparison ignores case. With no owner set for the kind, the result is false unless
            /// name is null too.
            /// </summary>
            public bool IsDefaultOwner(BitSet type, string name) => string.Equals(GetCurrentOwner(type), name, StringComparison.OrdinalIgnoreCase);

            public string GetCurrentOwner(BitSet type) => owners.TryGetValue(type, out string owner) ? owner : null;
        }
    }
}

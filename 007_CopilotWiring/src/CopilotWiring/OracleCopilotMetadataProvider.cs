/*
 * Fills the table that ties declaration-type keys to metadata providers, and adds a provider that
 * lists synonyms. CopilotMetadataProvider registers one provider per key in its constructor,
 * mostly DeclarationMetadataProvider instances given a code context, the allowed parent types and
 * the target type. Combined keys such as Table|View|Column select child lists.
 * SynonymMetadataProvider reuses a schema-wide DeclarationMetadataProvider query and filters the
 * result down to synonyms of the current database.
 */
using Devart.ComponentModel;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete;
using Devart.Shell;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CopilotWiring
{
	internal sealed class CopilotMetadataProvider : MetadataProvider
	{
		public CopilotMetadataProvider(IIocContainer container)
			: base(container)
		{
			// Most entries pass Database as the only allowed parent type. The Column entry widens
			// it with Table, View and MaterializedView.
			var database = DeclarationType.Database;

			// Key for the object-names listing, backed by AllObjectsNamesProvider and its nine
			// object kinds.
			RegisterProvider(
				CopilotDeclarationType.AllObjectsNames,
				new AllObjectsNamesProvider(container));

			RegisterProvider(
				CopilotDeclarationType.Ddl,
				new DdlMetadataProvider(container));

			RegisterProvider(
				DeclarationType.Table,
				new DeclarationMetadataProvider(container, CodeContexts.AnyTableContext, database, DeclarationType.Table));

			// Key matches the Columns chat tool. Parents may be tables, views or materialized
			// views, and the results are Column declarations.
			RegisterProvider(
				DeclarationType.Table | DeclarationType.View | DeclarationType.Column,
				new DeclarationMetadataProvider(container, CodeContexts.TableFieldsUsage | CodeContexts.FieldsContext, database | DeclarationType.Table | DeclarationType.View | DeclarationType.MaterializedView, DeclarationType.Column));

			// Key matches the ForeignKeys chat tool.
			RegisterProvider(
				DeclarationType.Table | DeclarationType.ForeignKey,
				new ForeignKeyMetadataProvider(container));

			RegisterProvider(
				DeclarationType.View,
				new DeclarationMetadataProvider(container, CodeContexts.AnyViewContext, database, DeclarationType.View));

			RegisterProvider(
				DeclarationType.MaterializedView,
				new DeclarationMetadataProvider(container, CodeContexts.ViewNameContext, database, DeclarationType.MaterializedView));

			// Routine and Procedure use AnyRoutineContext, while Function uses RoutineNameContext.
			RegisterProvider(
				DeclarationType.Routine,
				new DeclarationMetadataProvider(container, CodeContexts.AnyRoutineContext, database, DeclarationType.Routine));

			RegisterProvider(
				DeclarationType.Procedure,
				new DeclarationMetadataProvider(container, CodeContexts.AnyRoutineContext, database, DeclarationType.Procedure));

			RegisterProvider(
				DeclarationType.Function,
				new DeclarationMetadataProvider(container, CodeContexts.RoutineNameContext, database, DeclarationType.Function));

			// Key matches the RoutineParameters chat tool. The Procedure|Parameter and
			// Function|Parameter keys below use ParametersList instead.
			RegisterProvider(
				DeclarationType.Routine | DeclarationType.Parameter,
				new RoutineParametersMetadataProvider(container, database));

			RegisterProvider(
				DeclarationType.Procedure | DeclarationType.Parameter,
				new DeclarationMetadataProvider(container, CodeContexts.ParametersList, database, DeclarationType.Procedure | DeclarationType.Parameter));

			RegisterProvider(
				DeclarationType.Function | DeclarationType.Parameter,
				new DeclarationMetadataProvider(container, CodeContexts.ParametersList, database, DeclarationType.Function | DeclarationType.Parameter));

			RegisterProvider(
				DeclarationType.Package,
				new DeclarationMetadataProvider(container, CodeContexts.PackageNameContext, database, DeclarationType.Package));

			RegisterProvider(
				DeclarationType.Trigger,
				new DeclarationMetadataProvider(container, CodeContexts.TriggerNameContext, database, DeclarationType.Trigger));

			// Synonyms get their own provider instead of a DeclarationMetadataProvider.
			RegisterProvider(
				DeclarationType.Synonym,
				new SynonymMetadataProvider(container));

			RegisterProvider(
				DeclarationType.Sequence,
				new DeclarationMetadataProvider(container, CodeContexts.SequenceNameContext, database, DeclarationType.Sequence));
		}
	}

	/// <summary>
	/// Lists synonyms by querying several schema object kinds and keeping only synonyms whose
	/// parent is the current database. GetMetadataAsync turns that list into formatted text plus a
	/// count.
	/// </summary>
	internal sealed class SynonymMetadataProvider : IDeclarationMetadataProvider, IDbObjectMetadataProvider
	{
		/// <summary>
		/// Used both to build the inner provider and to resolve the formatter at call time.
		/// </summary>
		private readonly IIocContainer Container;

		public SynonymMetadataProvider(IIocContainer container)
		{
			Container = Argument.VerifyNotNull(container, nameof(container));
		}

		public async Task<IEnumerable<IDeclaration>> GetDeclarationsAsync(CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken)
		{
			// Several kinds are requested, but the filter below keeps only Synonym entries.
			var declarationTypes = DeclarationType.Table | DeclarationType.View | DeclarationType.Sequence | DeclarationType.Procedure | DeclarationType.Function | DeclarationType.Package | DeclarationType.Synonym;
			// A new provider is created on every call, using AnySchemaContext and Database or
			// Schema parents.
			var declarations = await new DeclarationMetadataProvider(Container, CodeContexts.AnySchemaContext, DeclarationType.Database | DeclarationType.Schema, declarationTypes)
				.GetDeclarationsAsync(context, parameters, cancellationToken);

			// Keeps declarations whose Parent name equals context.Metadata.Database with ordinal
			// equality. Parentless declarations are dropped unless that database name is also
			// null. The Where is lazy, so the filter reruns on each enumeration.
			return declarations.Where(d => d.Type == DeclarationType.Synonym && d.Parent?.Name == context.Metadata.Database);
		}

		public async Task<ObjectMetadataResult> GetMetadataAsync(CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken)
		{
			var declarations = await GetDeclarationsAsync(context, parameters, cancellationToken);

			// Count() enumerates the lazy filter once, and formatting enumerates it again.
			int itemsCount = declarations.Count();

			// An empty result gives empty text with count 0 without resolving the formatter.
			// Otherwise the resolved IDeclarationFormatter (DefaultDeclarationFormatter here)
			// formats the list as Synonym declarations.
			return itemsCount == 0 ? new ObjectMetadataResult(string.Empty, itemsCount) : new ObjectMetadataResult(Container.Resolve<IDeclarationFormatter>().Format(DeclarationType.Synonym, declarations), itemsCount);
		}
	}
}

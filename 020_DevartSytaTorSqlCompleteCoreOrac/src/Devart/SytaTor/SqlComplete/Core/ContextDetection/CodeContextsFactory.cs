/*
 * Creates the core completion contexts from a context id and keeps class-wide adjustments to their
 * declaration sets. CreateContext maps each id to a context class with its type, owner and local
 * owner sets. Derived provider factories register additions or removals keyed by context class,
 * and ApplySharedTypes later merges into a given context every registration whose class it is an
 * instance of. The registries are static, so registrations made through any factory instance reach
 * contexts of every factory.
 */
using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.ContextDetection
{
	/// <summary>
	/// Makes the core contexts. A provider's factory may widen or narrow the sets of a context
	/// class for every context of that class (and its subclasses), however it is made.
	/// </summary>
	public class CodeContextsFactory : ICodeContextsFactory
	{
		/// <summary>
		/// Guards both registries; registration and matching run under it, while the matched sets
		/// are applied after it is released.
		/// </summary>
		private static readonly object sync = new object();
		/// <summary>
		/// Keyed by the exact class passed at registration; entries are never removed, so repeated
		/// calls for one class accumulate by union.
		/// </summary>
		private static readonly Dictionary<Type, TypeSets> additions = new Dictionary<Type, TypeSets>();
		private static readonly Dictionary<Type, TypeSets> removals = new Dictionary<Type, TypeSets>();

		protected readonly IIocContainer container;

		public CodeContextsFactory(IIocContainer container)
		{
			this.container = container;
		}

		public virtual ICodeContext CreateContext(CodeContexts contextType, string languageName = null)
		{
			switch (contextType)
			{
				case CodeContexts.TableSourceContext:
				case CodeContexts.AnyTableContext:
					return new TableSourceContext(contextType);
				case CodeContexts.AnyViewContext:
				case CodeContexts.ViewNameContext:
					return new CodeContext(contextType, DeclarationType.View | DeclarationType.MaterializedView | DeclarationType.Database, DeclarationType.Database);
				case CodeContexts.AnyRoutineContext:
				case CodeContexts.RoutineNameContext:
					return new CodeContext(contextType, DeclarationType.Procedure | DeclarationType.Function | DeclarationType.Package | DeclarationType.Database,
						DeclarationType.Package | DeclarationType.Database);
				case CodeContexts.PackageNameContext:
					return new CodeContext(contextType, DeclarationType.Package | DeclarationType.Database, DeclarationType.Database);
				case CodeContexts.TriggerNameContext:
					return new CodeContext(contextType, DeclarationType.Trigger | DeclarationType.Database, DeclarationType.Database);
				case CodeContexts.SequenceNameContext:
					return new CodeContext(contextType, DeclarationType.Sequence | DeclarationType.Database, DeclarationType.Database);
				case CodeContexts.AnySchemaContext:
					return new CodeContext(contextType, DeclarationType.Database);
				case CodeContexts.ParametersList:
				case CodeContexts.ArgumentName:
					// Parameters are qualified by their procedure or function, not by a schema.
					return new CodeContext(contextType, DeclarationType.Parameter, DeclarationType.Procedure | DeclarationType.Function);
				case CodeContexts.Column:
				case CodeContexts.TableFieldsUsage:
				case CodeContexts.FieldsContext:
					return new ColumnContext(contextType);
				case CodeContexts.FieldName:
					return new TableColumnContext(contextType);
				case CodeContexts.Expression:
					return new ExpressionContext(contextType);
				case CodeContexts.DataType:
				case CodeContexts.ProgramDataType:
					return new DataTypeContext(contextType);
				case CodeContexts.Cursor:
					return new CodeContext(contextType, DeclarationType.Cursor | DeclarationType.CursorVariable);
				case CodeContexts.ExceptionName:
					return new CodeContext(contextType, DeclarationType.Exception);
				case CodeContexts.Insert:
					return new InsertDmlTargetContext(contextType, null);
				case CodeContexts.Merge:
					return new DmlTargetContext(contextType, null);
				// Any id not listed, including those a derived factory handles in its own
				// override, yields a DefaultContext.
				default:
					return new DefaultContext();
			}
		}

		/// <summary>
		/// Adds types to every context of the class (and its subclasses).
		/// </summary>
		protected void AddTypesToContext(Type contextClass, BitSet types, BitSet ownerTypes, BitSet localOwnersTypes, Predicate<KeywordItem> keywordFilter)
		{
			lock (sync)
			{
				TypeSets sets = GetSets(additions, contextClass);
				// Sets merge by union, so registering View and then Table for one class leaves
				// both.
				sets.Types = CodeContext.Union(sets.Types, types);
				sets.OwnerTypes = CodeContext.Union(sets.OwnerTypes, ownerTypes);
				sets.LocalOwnersTypes = CodeContext.Union(sets.LocalOwnersTypes, localOwnersTypes);
				// A null filter is not recorded; non-null filters pile up in call order.
				if (keywordFilter != null)
				{
					sets.KeywordFilters.Add(keywordFilter);
				}
			}
		}

		/// <summary>
		/// Removes types from every context of the class (and its subclasses), after the additions.
		/// </summary>
		protected void RemoveTypesFromContext(Type contextClass, BitSet types, BitSet ownerTypes, BitSet localOwnersTypes)
		{
			lock (sync)
			{
				// Removals are gathered the same way, by union, but no keyword filter can be
				// withdrawn through this path.
				TypeSets sets = GetSets(removals, contextClass);
				sets.Types = CodeContext.Union(sets.Types, types);
				sets.OwnerTypes = CodeContext.Union(sets.OwnerTypes, ownerTypes);
				sets.LocalOwnersTypes = CodeContext.Union(sets.LocalOwnersTypes, localOwnersTypes);
			}
		}

		/// <summary>
		/// Applies the registered adjustments of the context's class and its base classes.
		/// </summary>
		internal static void ApplySharedTypes(CodeContext context)
		{
			// Lists of the matching registrations, filled under the lock.
			var applicable = new List<TypeSets>();
			var removed = new List<TypeSets>();
			lock (sync)
			{
				foreach (KeyValuePair<Type, TypeSets> entry in additions)
				{
					// IsInstanceOfType also matches base classes: an ExpressionContext is reached
					// both by a registration keyed by CodeContext and by one keyed by
					// ExpressionContext.
					if (entry.Key.IsInstanceOfType(context))
					{
						applicable.Add(entry.Value);
					}
				}
				foreach (KeyValuePair<Type, TypeSets> entry in removals)
				{
					if (entry.Key.IsInstanceOfType(context))
					{
						removed.Add(entry.Value);
					}
				}
			}
			// Every addition runs before any removal, so a removal wins. If a CodeContext entry
			// removes Synonym and an ExpressionContext entry adds it, the ExpressionContext ends
			// without Synonym.
			foreach (TypeSets sets in applicable)
			{
				context.AddType(sets.Types, sets.OwnerTypes, sets.LocalOwnersTypes);
				foreach (Predicate<KeywordItem> filter in sets.KeywordFilters)
				{
					// Each stored filter goes in its own AddType call, with no type sets.
					context.AddType(null, null, null, filter);
				}
			}
			foreach (TypeSets sets in removed)
			{
				context.RemoveTypes(sets.Types, sets.OwnerTypes, sets.LocalOwnersTypes);
			}
		}

		/// <summary>
		/// Returns the class's entry, creating and storing an empty one on first use so that
		/// callers can union into it.
		/// </summary>
		private static TypeSets GetSets(Dictionary<Type, TypeSets> registry, Type contextClass)
		{
			TypeSets sets;
			if (!registry.TryGetValue(contextClass, out sets))
			{
				sets = new TypeSets();
				registry.Add(contextClass, sets);
			}
			return sets;
		}

		/// <summary>
		/// One class's accumulated sets; the BitSet fields stay null until their first assignment.
		/// </summary>
		private class TypeSets
		{
			public BitSet Types;
			public BitSet OwnerTypes;
			public BitSet LocalOwnersTypes;
			public readonly List<Predicate<KeywordItem>> KeywordFilters = new List<Predicate<KeywordItem>>();
		}
	}
}

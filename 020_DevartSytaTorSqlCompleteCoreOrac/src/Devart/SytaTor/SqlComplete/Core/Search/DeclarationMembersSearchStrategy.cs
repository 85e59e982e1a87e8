using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// Searches the declaration repository: first-level names among the members of the local
	/// owners (the script declarations around the caret) and the roots of the legal scopes;
	/// qualified names through members, loaded on demand, of containers, of what synonyms and
	/// aliases refer to, and of the types of typed declarations.
	/// </summary>
	public class DeclarationMembersSearchStrategy : TreeBasedDeclarationSearchStrategy
	{
		private const int MaxReferenceDepth = 8;

		public DeclarationMembersSearchStrategy(IIocContainer container, SearchStrategyParameters parameters)
			: base(container)
		{
			Parameters = parameters;
		}

		public SearchStrategyParameters Parameters { get; }

		public ScriptScopeType InitialScopeType => Parameters.ScopeType;

		/// <summary>
		/// The kinds of script declarations whose members are visible inside them.
		/// </summary>
		protected virtual BitSet StackAllowedFilters
		{
			get
			{
				return DeclarationType.Function | DeclarationType.PackageBody | DeclarationType.ObjectTypeBody | DeclarationType.Trigger |
					DeclarationType.UnnamedQuery;
			}
		}

		/// <summary>
		/// The kinds a qualified name may go on through (the part before a dot).
		/// </summary>
		protected virtual BitSet InstanceAllowedMemberFilters
		{
			get
			{
				return TypesTree.TableSourceTypes | DeclarationType.Alias | DeclarationType.DmlAlias | DeclarationType.Synonym |
					DeclarationType.Variable | DeclarationType.Constant | DeclarationType.Record | DeclarationType.ObjectType |
					DeclarationType.CollectionType | DeclarationType.Function | DeclarationType.Cursor | DeclarationType.CursorVariable |
					DeclarationType.Column | DeclarationType.Schema;
			}
		}

		/// <summary>
		/// The innermost local owner that matches; null when none does.
		/// </summary>
		public IDeclaration GetLocalOwner(Predicate<IDeclaration> match)
		{
			return Parameters.LocalOwners.Find(match);
		}

		protected virtual bool IsAvaliableLocalOwner(IDeclaration declaration, BitSet context)
		{
			return Parameters.AllowedLocalOwnersTypes != null && (Parameters.AllowedLocalOwnersTypes & context) != 0;
		}

		/// <summary>
		/// A name matches case ignored (any name when the criteria has none), the kind must be one
		/// of the filter's, and a declaration bound to a script scope ("ScopeType") only shows
		/// in it.
		/// </summary>
		protected virtual bool IsDeclarationAllowed(IDeclaration declaration, IDeclarationSearchCriteria criteria)
		{
			if (criteria.Name != null && !string.Equals(criteria.Name, declaration.Name, StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}
			if (criteria.TypeFilter == null || (criteria.TypeFilter & declaration.Type) == 0)
			{
				return false;
			}
			if (declaration.Properties != null && declaration.Properties.IsPropertySupported("ScopeType"))
			{
				ScriptScopeType scope = declaration.Properties.GetProperty<ScriptScopeType>("ScopeType");
				return (criteria.ScopeTypeFilter & scope) == scope;
			}
			return true;
		}

		protected override bool CanSearchMembers(IDeclaration declaration)
		{
			return (declaration.Type & (InstanceAllowedMemberFilters | DeclarationType.Database)) != 0 || declaration is ICompositeDeclaration;
		}

		protected override IList<IDeclaration> GetInitialDeclarations(IDeclarationSearchCriteria criteria, IIncompletesStorage incompletesStorage)
		{
			List<IDeclaration> result = new List<IDeclaration>();
			foreach (IDeclaration owner in Parameters.LocalOwners)
			{
				if ((owner.Type & StackAllowedFilters) != 0 && IsAvaliableLocalOwner(owner, owner.Type))
				{
					AddNew(result, GetMembers(owner, criteria, incompletesStorage));
				}
			}
			foreach (IDeclaration root in Parameters.Roots)
			{
				if (IsDeclarationAllowed(root, criteria) && !result.Contains(root))
				{
					result.Add(root);
				}
			}
			return result;
		}

		protected override IList<IDeclaration> GetMembers(IDeclaration declaration, IDeclarationSearchCriteria criteria, IIncompletesStorage incompletesStorage)
		{
			List<IDeclaration> result = new List<IDeclaration>();
			foreach (ICompositeDeclaration source in GetMemberSources(declaration, incompletesStorage))
			{
				source.LoadMembers(criteria.TypeFilter, incompletesStorage);
				AddNew(result, source.Members.GetMembersByMask(criteria.TypeFilter).Where(m => IsDeclarationAllowed(m, criteria)));
			}
			return result;
		}

		/// <summary>
		/// The declaration itself, what it refers to (a synonym's object, an alias's table) and
		/// its type (a variable's record or object type), as far as they hold members.
		/// </summary>
		private IList<ICompositeDeclaration> GetMemberSources(IDeclaration declaration, IIncompletesStorage incompletesStorage)
		{
			List<ICompositeDeclaration> sources = new List<ICompositeDeclaration>();
			IDeclaration current = declaration;
			for (int depth = 0; current != null && depth < MaxReferenceDepth; depth++)
			{
				ICompositeDeclaration composite = current as ICompositeDeclaration;
				if (composite != null && !sources.Contains(composite))
				{
					sources.Add(composite);
				}
				IDeclaration next = null;
				IDeclarationReference reference = current as IDeclarationReference;
				if (reference != null)
				{
					next = ResolveReference(reference, incompletesStorage);
				}
				ITypedDeclaration typed = current as ITypedDeclaration;
				if (next == null && typed != null)
				{
					ResolveType(typed, incompletesStorage);
					next = typed.TypeDeclaration;
				}
				current = ReferenceEquals(next, current) ? null : next;
			}
			return sources;
		}

		/// <summary>
		/// Resolves an unresolved reference by its text among the kinds it may refer to.
		/// </summary>
		private IDeclaration ResolveReference(IDeclarationReference reference, IIncompletesStorage incompletesStorage)
		{
			if (reference.ReferencedDeclaration != null || reference.State == ReferenceState.Failed || Parameters.Resolver == null ||
				string.IsNullOrEmpty(reference.ReferenceText))
			{
				return reference.ReferencedDeclaration;
			}
			BitSet types = reference.ReferencedType;
			if (types == null || types.IsEmpty)
			{
				types = TypesTree.TableSourceTypes | DeclarationType.SchemaLevelObjects;
			}
			IList<IDeclaration> found = Parameters.Resolver.FindDeclarations(reference.ReferenceText.Split('.'), Parameters.Resolver.GetPosition(reference),
				Parameters.Resolver.Environment.LegalScopes, Parameters.DefaultOwners, types, incompletesStorage, null);
			IDeclaration target = found.FirstOrDefault(d => !ReferenceEquals(d, reference));
			reference.ReferencedDeclaration = target;
			reference.State = target == null ? ReferenceState.Failed : ReferenceState.Resolved;
			return target;
		}

		/// <summary>
		/// Resolves a typed declaration once ("TypeResolved" marks it).
		/// </summary>
		private void ResolveType(ITypedDeclaration typed, IIncompletesStorage incompletesStorage)
		{
			if (Parameters.Resolver == null || typed.Properties == null || typed.Properties.IsPropertySupported("TypeResolved"))
			{
				return;
			}
			typed.Properties.SetProperty("TypeResolved", true);
			Parameters.Resolver.ResolveType(typed, Parameters.DefaultOwners, incompletesStorage);
		}

		private static void AddNew(List<IDeclaration> target, IEnumerable<IDeclaration> declarations)
		{
			foreach (IDeclaration declaration in declarations)
			{
				if (!target.Contains(declaration))
				{
					target.Add(declaration);
				}
			}
		}
	}
}

/*
 * Answers two kinds of query through one Search. FindDeclarations looks up an exact or listing
 * name path, and GetCompletionItems lists what a caret's context may show. Search widens the
 * requested declaration kinds to the kinds that can contain them and to the local owner kinds. It
 * then fills SearchStrategyParameters with the repository's scope roots and the statement's local
 * declarations, builds a search tree from the name criteria, and runs
 * DeclarationMembersSearchStrategy over it. GetCompletionItems then filters by prefix and by the
 * context's predicate, adds keywords for unqualified names, and ranks the result.
 * ResolveTypedDeclaration reuses FindDeclarations to attach data type declarations.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.SqlComplete.Core.Features.Common;
using Devart.SytaTor.SqlComplete.Core.Features.MemberList;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// Finds declarations by (qualified) name in the declaration repository, and the completion
	/// items of a caret: the declarations its context allows that start with the typed prefix, and
	/// with no qualifier the keywords it allows, ranked by kind and then by name.
	/// </summary>
	public class DeclarationResolver : IDeclarationResolver
	{
		public DeclarationResolver(IIocContainer container, ISqlCompleteEnvironmentDescriptor environment)
		{
			Container = container;
			Environment = environment;
		}

		public IIocContainer Container { get; }

		public ISqlCompleteEnvironmentDescriptor Environment { get; }

		/// <summary>
		/// The casts to object make the null checks plain reference comparisons instead of BitSet
		/// operators; the result is true only when both sets exist and share a bit.
		/// </summary>
		public static bool IntersectionMasks(BitSet first, BitSet second)
		{
			return (object)first != null && (object)second != null && (first & second) != 0;
		}

		public Point GetPosition(IDeclaration declaration)
		{
			// Point.Empty stands for a declaration with no known location.
			return declaration == null || declaration.Location == null ? Point.Empty : declaration.Location.Position;
		}

		public IList<IDeclaration> FindDeclarations(string[] names, Point position, IList<string> scopes, IDefaultNameMap owners, BitSet types,
			IIncompletesStorage loader, ICodeContext context)
		{
			List<CriteriaInfo> criteria = names.Select(n => new CriteriaInfo(n)).ToList();
			// An empty last name means listing: ["hr", ""] from "hr." lists the members of hr,
			// while ["hr", "emp"] looks up emp in hr. No names at all lists from the roots.
			bool isListing = criteria.Count == 0 || string.IsNullOrEmpty(criteria[criteria.Count - 1].Text);
			if (isListing && criteria.Count > 0)
			{
				criteria.RemoveAt(criteria.Count - 1);
			}
			// Plain lookups get no local declarations, no syntax context and scope None.
			return Search(criteria, isListing, position, scopes, owners, types, loader, context, null, ScriptScopeType.None, null);
		}

		public IList<ICompletionItem> GetCompletionItems(EntireContext context, IIncompletesStorage loader)
		{
			List<ICompletionItem> items = new List<ICompletionItem>();
			ICodeContext codeContext = context.CodeContext;
			if (codeContext == null)
			{
				// Without a code context there is nothing to offer.
				return items;
			}
			// A null prefix becomes empty, which every name matches.
			string prefix = context.Prefix ?? string.Empty;
			IDefaultNameMap owners = Environment.GetDefaultOwners(context.Position);
			List<CriteriaInfo> criteria = context.InputName.Select(n => new CriteriaInfo(n)).ToList();
			// The search always lists, under the typed qualifier with the context's type filter;
			// filtering by prefix happens afterwards.
			IList<IDeclaration> declarations = Search(criteria, true, context.Position, Environment.LegalScopes, owners, codeContext.TypeFilter, loader,
				codeContext, context.LocalDeclarations, context.ScopeType, context.SyntaxContext);
			SearchStrategyParameters filterParameters = new SearchStrategyParameters { CodeContext = codeContext, SyntaxContext = context.SyntaxContext };
			foreach (IDeclaration declaration in declarations)
			{
				if (StartsWith(declaration.Name, prefix) && codeContext.DeclarationFilterPredicate(declaration, filterParameters))
				{
					items.Add(declaration);
				}
			}
			// Keywords are offered only for an unqualified name, never after "x.".
			if (context.InputName.Count == 0)
			{
				foreach (KeywordItem keyword in GetKeywords())
				{
					if (StartsWith(keyword.Text, prefix) && codeContext.IsKeywordAllowed(keyword))
					{
						items.Add(keyword);
					}
				}
			}
			return Rank(items, codeContext.Id);
		}

		/// <summary>
		/// The kinds of declarations the given kinds are found in, with the given kinds: their
		/// containers in the types tree up to the schema, and for columns the aliases and synonyms
		/// of table sources.
		/// </summary>
		protected virtual BitSet GetSourceTypes(BitSet type)
		{
			// Column also searches table sources, aliases and synonyms, and Variable also searches
			// records, before containers are added.
			BitSet sources = type;
			if (IntersectionMasks(type, DeclarationType.Column))
			{
				sources |= TypesTree.TableSourceTypes | DeclarationType.Alias | DeclarationType.DmlAlias | DeclarationType.Synonym;
			}
			if (IntersectionMasks(type, DeclarationType.Variable))
			{
				sources |= DeclarationType.Record;
			}
			TypesTreeNode root = Container.Resolve<IServerTypesTree>().Root;
			BitSet previous;
			// Repeats until no bit is added: each pass adds every tree node whose children include
			// a kind already in the set, so containers of containers up to the schema are reached.
			// The set only grows over a finite set of bits, so the loop ends.
			do
			{
				previous = sources;
				sources |= GetContainerTypes(root, sources);
			}
			while (sources != previous);
			return sources;
		}

		private static BitSet GetContainerTypes(TypesTreeNode node, BitSet types)
		{
			// A node contributes its own kind when any of its children's kinds is asked for; the
			// whole tree below it is visited.
			BitSet containers = IntersectionMasks(node.ChildrenMask, types) ? node.Type : DeclarationType.None;
			foreach (TypesTreeNode child in node.Children)
			{
				containers |= GetContainerTypes(child, types);
			}
			return containers;
		}

		/// <summary>
		/// The kinds of script declarations whose members of the given kinds are visible inside
		/// them.
		/// </summary>
		protected virtual BitSet GetLocalOwnersTypes(BitSet type)
		{
			BitSet owners = DeclarationType.None;
			// Routines, triggers and unnamed queries own parameters, variables, constants,
			// cursors, exceptions and labels; object type bodies also own variables.
			if (IntersectionMasks(type, DeclarationType.Parameter | DeclarationType.Variable | DeclarationType.Constant | DeclarationType.Cursor |
				DeclarationType.Exception | DeclarationType.Label))
			{
				owners |= DeclarationType.Routine | DeclarationType.Trigger | DeclarationType.UnnamedQuery;
			}
			if (IntersectionMasks(type, DeclarationType.Variable))
			{
				owners |= DeclarationType.ObjectTypeBody;
			}
			return owners;
		}

		/// <summary>
		/// The script declaration whose members a declaration's search starts in.
		/// </summary>
		protected virtual IDeclaration GetLocalOwner(IDeclaration declaration)
		{
			// By default the search starts in the declaration's parent.
			return declaration == null ? null : declaration.Parent;
		}

		/// <summary>
		/// Finds the declaration of a typed declaration's data type (a %ROWTYPE's table, a
		/// %TYPE's column, a record or object type); false when it has none to find.
		/// </summary>
		protected virtual bool ResolveTypedDeclaration(ITypedDeclaration typedDeclaration, IDefaultNameMap defaultOwners, IIncompletesStorage loader)
		{
			// An already-resolved declaration is not looked up again, which also ends a chain of
			// %TYPE declarations that has been resolved before.
			if (typedDeclaration.IsResolved)
			{
				return true;
			}
			DataTypeInfo dataType = typedDeclaration.DataTypeInfo;
			// With no data type name there is nothing to find; this still counts as success.
			if (dataType == null || string.IsNullOrEmpty(dataType.Name))
			{
				return true;
			}
			string name = dataType.Name;
			BitSet types = DeclarationType.UserDataTypes | DeclarationType.Record | DeclarationType.CursorDataType | DeclarationType.Cursor;
			int percent = name.IndexOf('%');
			// "emp%ROWTYPE" looks up "emp" among table sources, cursors and synonyms.
			// "emp.sal%TYPE" looks up "emp.sal" among columns, variables, parameters and
			// constants; any attribute other than ROWTYPE takes that second set. Without "%" the
			// name is a user data type, record or cursor.
			if (percent >= 0)
			{
				string attribute = name.Substring(percent + 1);
				name = name.Substring(0, percent);
				types = string.Equals(attribute, "ROWTYPE", StringComparison.OrdinalIgnoreCase)
					? TypesTree.TableSourceTypes | DeclarationType.Cursor | DeclarationType.Synonym
					: DeclarationType.Column | DeclarationType.Variable | DeclarationType.Parameter | DeclarationType.Constant;
			}
			List<string> names = name.Split('.').ToList();
			if (!string.IsNullOrEmpty(dataType.Owner))
			{
				// An explicit owner becomes the first name part.
				names.Insert(0, dataType.Owner);
			}
			IList<IDeclaration> found = FindDeclarations(names.ToArray(), GetPosition(typedDeclaration), Environment.LegalScopes, defaultOwners, types, loader,
				null);
			// The declaration itself is skipped, so a name that matches its own declaration does
			// not resolve to itself.
			IDeclaration target = found.FirstOrDefault(d => !ReferenceEquals(d, typedDeclaration));
			if (target != null)
			{
				ITypedDeclaration typedTarget = target as ITypedDeclaration;
				// For a %TYPE whose target is itself typed, the target is resolved first and its
				// type is taken: "v emp.sal%TYPE" gets sal's data type, not the column sal.
				if (percent >= 0 && typedTarget != null && !IntersectionMasks(target.Type, TypesTree.TableSourceTypes))
				{
					ResolveTypedDeclaration(typedTarget, defaultOwners, loader);
					target = typedTarget.TypeDeclaration;
				}
				typedDeclaration.TypeDeclaration = target;
			}
			// This implementation always reports success, found or not.
			return true;
		}

		internal bool ResolveType(ITypedDeclaration typedDeclaration, IDefaultNameMap defaultOwners, IIncompletesStorage loader)
		{
			return ResolveTypedDeclaration(typedDeclaration, defaultOwners, loader);
		}

		private IList<IDeclaration> Search(List<CriteriaInfo> criteria, bool isListing, Point position, IList<string> scopes, IDefaultNameMap owners,
			BitSet types, IIncompletesStorage loader, ICodeContext context, IList<IDeclaration> localDeclarations, ScriptScopeType scopeType,
			ISyntaxContext syntaxContext)
		{
			BitSet sourceTypes = GetSourceTypes(types);
			BitSet localOwnersTypes = GetLocalOwnersTypes(types | sourceTypes);
			if (context != null)
			{
				// A context may add owner kinds of its own on top of those derived from the
				// requested kinds.
				sourceTypes |= context.OwnerTypes;
				localOwnersTypes |= context.LocalOwnersTypes;
			}
			SearchStrategyParameters parameters = new SearchStrategyParameters
			{
				AllowedLocalOwnersTypes = localOwnersTypes,
				CodeContext = context,
				SyntaxContext = syntaxContext,
				ScopeType = scopeType,
				DefaultOwners = owners,
				Loader = loader,
				Resolver = this
			};
			IDeclarationRepository repository = Container.Resolve<IDeclarationRepository>();
			// A null scope list is treated as empty.
			foreach (IDeclaration scopeRoot in repository.GetScopeRoots(scopes ?? new List<string>(), loader))
			{
				parameters.Roots.Add(scopeRoot);
			}
			if (localDeclarations != null)
			{
				// The statement's own declarations: the kinds that own local names (a package body, a
				// routine around the caret) are local owners, innermost last; the rest (aliases) are
				// names of their own.
				foreach (IDeclaration local in localDeclarations.Reverse())
				{
					// Iterating in reverse puts the innermost owner first in LocalOwners; an
					// owner's parent follows it when it is an owner kind too, and never twice.
					if (IntersectionMasks(local.Type, localOwnersTypes) && local is ICompositeDeclaration)
					{
						parameters.LocalOwners.Add(local);
						IDeclaration owner = GetLocalOwner(local);
						if (owner != null && IntersectionMasks(owner.Type, localOwnersTypes) && !parameters.LocalOwners.Contains(owner))
						{
							parameters.LocalOwners.Add(owner);
						}
					}
					else
					{
						// Inserting at the front while iterating in reverse leaves the other
						// locals in their original order ahead of the scope roots: L1, L2, L3 are
						// inserted as L3, then L2, then L1, ending as L1, L2, L3, roots.
						parameters.Roots.Insert(0, local);
					}
				}
			}
			// A registered builder or strategy takes precedence; otherwise a default one is built
			// over this container, and the strategy is given the parameters either way.
			SearchTreeBuilder builder = Container.IsRegistered<SearchTreeBuilder>() ? Container.Resolve<SearchTreeBuilder>() : new SearchTreeBuilder(Container);
			SearchTreeNode root = builder.Build(criteria, isListing, types, sourceTypes, owners);
			DeclarationMembersSearchStrategy strategy = Container.IsRegistered<DeclarationMembersSearchStrategy>()
				? Container.Resolve<DeclarationMembersSearchStrategy>(parameters)
				: new DeclarationMembersSearchStrategy(Container, parameters);
			return strategy.Search(root, loader);
		}

		private IEnumerable<KeywordItem> GetKeywords()
		{
			// Keywords come lazily from the provider's SqlSyntaxSchema; with no provider, no
			// registered schema or another kind of schema, there are none.
			IIocContainer provider = Container[Environment.FactoryId];
			if (provider == null || !provider.IsRegistered<ISyntaxSchema>())
			{
				yield break;
			}
			SqlSyntaxSchema schema = provider.Resolve<ISyntaxSchema>() as SqlSyntaxSchema;
			if (schema == null)
			{
				yield break;
			}
			foreach (int token in schema.GetKeywords())
			{
				yield return new KeywordItem(token, schema.GetTokenText(token));
			}
		}

		/// <summary>
		/// The kinds the context ranks higher first; then by name, a declaration before a keyword
		/// of the same name.
		/// </summary>
		private IList<ICompletionItem> Rank(List<ICompletionItem> items, CodeContexts contextId)
		{
			IDeclarationsPriorityManager priorities = Container.IsRegistered<IDeclarationsPriorityManager>()
				? Container.Resolve<IDeclarationsPriorityManager>()
				: new DeclarationsPriorityManager();
			IComparer<ICompletionItem> comparer = Container.IsRegistered<IComparer<ICompletionItem>>()
				? Container.Resolve<IComparer<ICompletionItem>>()
				: new KeywordComparer();
			// Registered priority managers and comparers take precedence over the defaults.
			// OrderBy is stable, so items that compare equal keep their search order.
			return items.OrderByDescending(i => priorities.GetPriority(contextId, i.Type)).ThenBy(i => i, comparer).ToList();
		}

		private static bool StartsWith(string name, string prefix)
		{
			// A null name never matches, and an empty prefix matches every name; case is ignored.
			return name != null && name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
		}
	}
}

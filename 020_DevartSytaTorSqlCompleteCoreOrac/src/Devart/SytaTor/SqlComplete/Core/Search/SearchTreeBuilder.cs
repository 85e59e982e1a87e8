using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// Builds the search tree of a name: under the root the name's parts as typed, and the same
	/// parts under the default owner (the current schema), so unqualified names are found there.
	/// </summary>
	public class SearchTreeBuilder
	{
		protected readonly IIocContainer container;

		public SearchTreeBuilder(IIocContainer container)
		{
			this.container = container;
		}

		/// <summary>
		/// criteria: the typed parts; isListing: everything of resultTypes under the last part is
		/// looked for (a completion), else the last part is the name looked for.
		/// </summary>
		public SearchTreeNode Build(IList<CriteriaInfo> criteria, bool isListing, BitSet resultTypes, BitSet sourceTypes, IDefaultNameMap defaultOwners)
		{
			BuilderContext context = new BuilderContext
			{
				IsListing = isListing,
				ResultTypes = resultTypes,
				SourceTypes = sourceTypes,
				AllowedResultTypes = criteria.Count == 0 ? resultTypes : resultTypes | sourceTypes,
				DefaultOwners = defaultOwners
			};
			for (int i = 0; i < criteria.Count; i++)
			{
				BitSet allowed = i == criteria.Count - 1 && !isListing ? resultTypes : sourceTypes | resultTypes;
				AppendNamePart(context.InputName, criteria[i], allowed as DbObjectType);
			}
			SearchTreeNode root = new SearchTreeNode(null, null, false, false, isListing, false, null, true);
			BuildChain(context, root, 0);
			string owner = defaultOwners == null ? null : defaultOwners.GetCurrentOwner(DeclarationType.Database);
			if (!string.IsNullOrEmpty(owner))
			{
				TypesTreeNode databaseNode = container.Resolve<IServerTypesTree>().Root.Find(DeclarationType.Database);
				if (databaseNode != null)
				{
					BuildDefaultOwnerSearchSubTree(owner, context, root, databaseNode, 0);
				}
			}
			return root;
		}

		protected virtual void AppendNamePart(List<NamePart> nameParts, CriteriaInfo criteria, DbObjectType allowedTypes)
		{
			nameParts.Add(new NamePart
			{
				Text = criteria.Text,
				AllowedTypes = allowedTypes,
				MemberModifier = criteria.Access
			});
		}

		/// <summary>
		/// Adds a node for the owner name (of the kind of typesNode) with the name's parts under
		/// it; with nothing typed it lists the owner's members of the result kinds.
		/// </summary>
		protected virtual bool BuildDefaultOwnerSearchSubTree(string name, BuilderContext context, SearchTreeNode parentNode, TypesTreeNode typesNode, int level)
		{
			BitSet mask = typesNode.ChildrenMask & context.AllowedResultTypes;
			bool matchesEmptyInput = context.InputName.Count == 0 && mask != 0;
			SearchTreeNode node = new SearchTreeNode(name, typesNode.Type, false, false, matchesEmptyInput, false, mask, false);
			return BuildSearchSubTree(context, parentNode, node, typesNode, level);
		}

		/// <summary>
		/// Builds the parts from level on under node and adds node to parent when anything can be
		/// found under it.
		/// </summary>
		protected bool BuildSearchSubTree(BuilderContext context, SearchTreeNode parent, SearchTreeNode node, TypesTreeNode typesNode, int level)
		{
			if (!BuildChain(context, node, level))
			{
				return false;
			}
			parent.Add(node);
			return true;
		}

		private bool BuildChain(BuilderContext context, SearchTreeNode node, int level)
		{
			if (level >= context.InputName.Count)
			{
				if (!context.IsListing || (!node.IsRoot && !node.MatchesEmptyInput))
				{
					return false;
				}
				BitSet listed = node.MembersTypeFilter == null ? context.ResultTypes : context.ResultTypes & node.MembersTypeFilter;
				if (listed == 0)
				{
					return false;
				}
				node.Add(new SearchTreeNode(null, listed, false, true, false, false, null, false));
				return true;
			}
			NamePart part = context.InputName[level];
			BitSet types = node.MembersTypeFilter == null ? part.AllowedTypes : part.AllowedTypes & node.MembersTypeFilter;
			if (types == 0)
			{
				return false;
			}
			bool isLast = level == context.InputName.Count - 1;
			bool isResult = isLast && !context.IsListing;
			BitSet membersFilter = isResult ? null : !isLast ? context.InputName[level + 1].AllowedTypes : context.ResultTypes;
			SearchTreeNode child = new SearchTreeNode(part.Text, types, part.IsFunction, isResult, isLast && context.IsListing, false, membersFilter, false);
			if (!isResult && !BuildChain(context, child, level + 1))
			{
				return false;
			}
			node.Add(child);
			return true;
		}
	}
}

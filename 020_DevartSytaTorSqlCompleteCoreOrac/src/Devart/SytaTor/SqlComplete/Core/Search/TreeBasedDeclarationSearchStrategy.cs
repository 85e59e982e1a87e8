using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// Walks a search tree over declarations: the root's children are matched against the
	/// initial declarations, each match is handled (a result node adds it) and its members are
	/// matched against the node's children.
	/// </summary>
	public abstract class TreeBasedDeclarationSearchStrategy
	{
		/// <summary>
		/// A declaration and the node it matched; a handler may put another node in its place.
		/// </summary>
		public class DeclarationMatch
		{
			public DeclarationMatch(IDeclaration declaration, SearchTreeNode node)
			{
				Declaration = declaration;
				Node = node;
			}

			public IDeclaration Declaration { get; }

			public SearchTreeNode Node { get; set; }
		}

		protected TreeBasedDeclarationSearchStrategy(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		public IList<IDeclaration> Search(SearchTreeNode root, IIncompletesStorage incompletesStorage)
		{
			List<IDeclaration> collection = new List<IDeclaration>();
			if (root.Children == null)
			{
				return collection;
			}
			foreach (SearchTreeNode node in root.Children)
			{
				IDeclarationSearchCriteria criteria = CreateCriteria(node, root);
				foreach (IDeclaration declaration in GetInitialDeclarations(criteria, incompletesStorage))
				{
					MatchedDeclarationHandler(collection, new DeclarationMatch(declaration, node), incompletesStorage);
				}
			}
			return collection;
		}

		/// <summary>
		/// The declarations a first-level node is matched against that meet the criteria.
		/// </summary>
		protected abstract IList<IDeclaration> GetInitialDeclarations(IDeclarationSearchCriteria criteria, IIncompletesStorage incompletesStorage);

		/// <summary>
		/// The members of a declaration that meet the criteria.
		/// </summary>
		protected abstract IList<IDeclaration> GetMembers(IDeclaration declaration, IDeclarationSearchCriteria criteria, IIncompletesStorage incompletesStorage);

		/// <summary>
		/// A node's name, and its kinds limited to its parent's members filter.
		/// </summary>
		protected virtual IDeclarationSearchCriteria CreateCriteria(SearchTreeNode node, SearchTreeNode parent)
		{
			BitSet types = parent == null || parent.MembersTypeFilter == null ? node.Type : node.Type & parent.MembersTypeFilter;
			return new DeclarationSearchCriteria(node.Name, types);
		}

		protected virtual void MatchedDeclarationHandler(List<IDeclaration> collection, DeclarationMatch declarationMatch, IIncompletesStorage incompletesStorage)
		{
			SearchTreeNode node = declarationMatch.Node;
			if (node.IsResult && !collection.Contains(declarationMatch.Declaration))
			{
				collection.Add(declarationMatch.Declaration);
			}
			if (node.Children == null || !CanSearchMembers(declarationMatch.Declaration))
			{
				return;
			}
			foreach (SearchTreeNode child in node.Children.ToList())
			{
				IDeclarationSearchCriteria criteria = CreateCriteria(child, node);
				if (criteria.TypeFilter == null || criteria.TypeFilter.IsEmpty)
				{
					continue;
				}
				foreach (IDeclaration member in GetMembers(declarationMatch.Declaration, criteria, incompletesStorage))
				{
					MatchedDeclarationHandler(collection, new DeclarationMatch(member, child), incompletesStorage);
				}
			}
		}

		/// <summary>
		/// Whether a qualified name may go on through the declaration's members.
		/// </summary>
		protected virtual bool CanSearchMembers(IDeclaration declaration)
		{
			return true;
		}
	}
}

using System;
using System.Collections.Generic;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// A step of a search: declarations named Name (any name when null) of the kinds of Type
	/// match it; a match is a result when IsResult, and its members of MembersTypeFilter are
	/// matched against the children.
	/// </summary>
	public class SearchTreeNode : ICloneable
	{
		private List<SearchTreeNode> children;

		public SearchTreeNode(string name, BitSet type, bool isFunction, bool isResult, bool matchesEmptyInput, bool isQuoted, BitSet membersTypeFilter,
			bool isRoot)
		{
			Name = name;
			Type = type;
			IsFunction = isFunction;
			IsResult = isResult;
			MatchesEmptyInput = matchesEmptyInput;
			IsQuoted = isQuoted;
			MembersTypeFilter = membersTypeFilter;
			IsRoot = isRoot;
		}

		public string Name { get; }

		public BitSet Type { get; set; }

		public bool IsFunction { get; }

		public bool IsResult { get; set; }

		/// <summary>
		/// The node stays in the tree with no typed part under it: everything of its members
		/// filter under it is listed.
		/// </summary>
		public bool MatchesEmptyInput { get; }

		public bool IsQuoted { get; }

		public bool IsRoot { get; }

		public BitSet MembersTypeFilter { get; set; }

		public SearchTreeNode Parent { get; private set; }

		public IList<SearchTreeNode> Children => children;

		public void Add(SearchTreeNode child)
		{
			if (children == null)
			{
				children = new List<SearchTreeNode>();
			}
			if (child.Parent == null)
			{
				child.Parent = this;
			}
			children.Add(child);
		}

		/// <summary>
		/// Quoted names match exactly, others case ignored.
		/// </summary>
		public bool IsNameMatch(string name)
		{
			if (Name == null)
			{
				return true;
			}
			return string.Equals(Name, name, IsQuoted ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// A copy without children, under the same parent.
		/// </summary>
		public object Clone()
		{
			SearchTreeNode clone = new SearchTreeNode(Name, Type, IsFunction, IsResult, MatchesEmptyInput, IsQuoted, MembersTypeFilter, IsRoot);
			clone.Parent = Parent;
			return clone;
		}
	}
}

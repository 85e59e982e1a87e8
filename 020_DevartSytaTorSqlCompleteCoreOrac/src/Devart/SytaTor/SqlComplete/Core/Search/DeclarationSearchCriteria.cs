/*
 * A mutable search criterion: a name, the declaration kinds it allows, and a script scope filter
 * that starts at its type's default until set.
 */
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	public class DeclarationSearchCriteria : IDeclarationSearchCriteria
	{
		public DeclarationSearchCriteria(string name, BitSet typeFilter)
		{
			Name = name;
			TypeFilter = typeFilter;
		}

		public string Name { get; set; }

		public BitSet TypeFilter { get; set; }

		public ScriptScopeType ScopeTypeFilter { get; set; }
	}
}

using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// What members a search step looks for: a name (null for any) and the kinds allowed.
	/// </summary>
	public interface IDeclarationSearchCriteria
	{
		string Name { get; set; }

		BitSet TypeFilter { get; set; }

		ScriptScopeType ScopeTypeFilter { get; set; }
	}
}

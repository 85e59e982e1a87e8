using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// The kinds of a server's names and what each holds.
	/// </summary>
	public interface IServerTypesTree
	{
		/// <summary>
		/// The kinds that have columns.
		/// </summary>
		BitSet TableSourceTypes { get; }

		/// <summary>
		/// The schema node; its children are the schema-level kinds.
		/// </summary>
		TypesTreeNode Root { get; }
	}
}

using Devart.Shell.Common;

namespace Devart.SytaTor
{
	/// <summary>
	/// The owners that unqualified names of each kind resolve against (the current schema for
	/// tables).
	/// </summary>
	public interface IDefaultNameMap
	{
		void SetCurrentOwner(BitSet type, string owner);

		/// <summary>
		/// True when the name is the current owner of the kind (case ignored).
		/// </summary>
		bool IsDefaultOwner(BitSet type, string name);

		/// <summary>
		/// The current owner of the kind; null when none is set.
		/// </summary>
		string GetCurrentOwner(BitSet type);
	}
}

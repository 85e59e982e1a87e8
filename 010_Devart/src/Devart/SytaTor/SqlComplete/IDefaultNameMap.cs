using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor
{
	/// <summary>
	/// The owners that unqualified names of each kind resolve against (the current schema for
	/// tables).
	/// </summary>
	public interface IDefaultNameMap
	{
		void SetCurrentOwner(DeclarationType type, string owner);
	}
}

using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// Reads the members of declarations that were created without them.
	/// </summary>
	public interface IIncompletesStorage
	{
		void LoadMembers(ICompositeDeclaration declaration, BitSet types);
	}
}

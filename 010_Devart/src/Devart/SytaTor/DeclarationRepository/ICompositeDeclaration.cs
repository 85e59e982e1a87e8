using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A declaration with members, loaded on demand by kind.
	/// </summary>
	public interface ICompositeDeclaration : IDeclaration
	{
		IDeclarationCollection Members { get; }

		/// <summary>
		/// Makes sure the members of the given kinds are in Members (read through the loader when
		/// they are not yet).
		/// </summary>
		void LoadMembers(BitSet types, IIncompletesStorage loader);
	}
}

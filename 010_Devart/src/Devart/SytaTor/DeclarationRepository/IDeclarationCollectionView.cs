using System.Collections.Generic;
using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	public interface IDeclarationCollectionView
	{
		/// <summary>
		/// The members of exactly the kind.
		/// </summary>
		IList<IDeclaration> GetMembersOfType(BitSet type);

		/// <summary>
		/// The members of any kind of the mask.
		/// </summary>
		IList<IDeclaration> GetMembersByMask(BitSet mask);
	}
}

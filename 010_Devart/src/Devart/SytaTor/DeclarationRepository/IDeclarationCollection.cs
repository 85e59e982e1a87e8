/*
 * Joins the declaration view with editable list access to declarations.
 */
using System.Collections.Generic;

namespace Devart.SytaTor.DeclarationRepository
{
	public interface IDeclarationCollection : IDeclarationCollectionView, IList<IDeclaration>
	{
	}
}

using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A model over columns of its owner (an index, a key, a constraint).
	/// </summary>
	public interface IColumnReferencesModel : IDbObjectModel
	{
		/// <summary>
		/// The references to the columns, in order.
		/// </summary>
		IList<IDbObjectReference> Columns { get; }
	}
}

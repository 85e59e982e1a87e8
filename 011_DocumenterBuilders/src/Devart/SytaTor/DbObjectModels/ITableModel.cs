using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// A table (or an object stored like one, such as a materialized view): its columns, indexes
	/// and the triggers on it. It stands beside IDbObjectModel (in Devart.SytaTor) because the
	/// builders use it where only that namespace is imported.
	/// </summary>
	public interface ITableModel : IDbObjectModel
	{
		IList<IColumnModel> Columns { get; }

		IList<DbObjectModels.IIndexModel> Indexes { get; }

		/// <summary>
		/// The trigger models on the table.
		/// </summary>
		IList<IDbObjectModel> Triggers { get; }
	}
}

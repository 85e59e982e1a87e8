using System.Collections.Generic;
using Devart.SytaTor.Compare.Data;

namespace Devart.SytaTor.Compare.Data.Synchronization
{
	/// <summary>
	/// Writes the DML of a data synchronization's rows.
	/// </summary>
	public interface IDmlGenerator
	{
		/// <summary>
		/// The statement that makes the changed side's row (the target's, or the source's when
		/// sourceToTarget is off) like the other side's: an INSERT for a row only on the other side,
		/// a DELETE by key for a row only on the changed side, an UPDATE by key of the values that
		/// differ; null for an equal row. With parameters the values are bind variables (:p0, :p1, …)
		/// whose values are added to parameters, else literals.
		/// </summary>
		string Generate(DataComparisonObject table, RowDifference row, bool sourceToTarget, bool schemaPrefix, IList<object> parameters);

		/// <summary>
		/// A value as a script writes it.
		/// </summary>
		string FormatValue(object value);
	}
}

using System.Collections.Generic;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Columns whose values, taken together, a row must not repeat (a unique index's columns).
	/// </summary>
	public class CacheColumnsGroup
	{
		public CacheColumnsGroup(List<DgColumn> columns)
		{
			Columns = columns;
		}

		public List<DgColumn> Columns { get; }
	}
}

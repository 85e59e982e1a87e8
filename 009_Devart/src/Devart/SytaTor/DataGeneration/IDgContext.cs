using System.Collections.Generic;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Where a value is generated: the column, the row's number from 0, the values the row already
	/// has by column name, and the run's settings.
	/// </summary>
	public interface IDgContext
	{
		DgColumn Column { get; }

		int RowIndex { get; }

		IDictionary<string, object> Row { get; }

		DgSettings Settings { get; }
	}
}

using System.Collections.Generic;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The context a population passes to the generators, moved on from column to column and row to
	/// row.
	/// </summary>
	public class DgContext : IDgContext
	{
		public DgContext(DgSettings settings)
		{
			Settings = settings;
			Row = new Dictionary<string, object>();
		}

		public DgColumn Column { get; set; }

		public int RowIndex { get; set; }

		public IDictionary<string, object> Row { get; }

		public DgSettings Settings { get; }
	}
}

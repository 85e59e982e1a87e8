using System;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of values taken from a column of a table (IsTable), or else from the Query's
	/// rows.
	/// </summary>
	[Serializable]
	public class DatabaseTableValuesGeneratorOptions : QueryValuesGeneratorOptions
	{
		public DatabaseTableValuesGeneratorOptions()
		{
		}

		public DatabaseTableValuesGeneratorOptions(DgColumn column, DgSettings settings)
			: base(column, settings)
		{
		}

		public bool IsTable { get; set; } = true;

		public string Schema { get; set; }

		public string Table { get; set; }

		public string Column { get; set; }
	}
}

using System;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of values read from the first column of a query's rows, run on the generation's
	/// connection.
	/// </summary>
	[Serializable]
	public class QueryValuesGeneratorOptions : GeneratorOptions, INullableOptions, IUniqueableOptions
	{
		public QueryValuesGeneratorOptions()
		{
		}

		public QueryValuesGeneratorOptions(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
		}

		public string Query { get; set; }

		public bool AllowNulls { get; set; }

		public int NullProportion { get; set; } = 10;

		public bool Unique { get; set; }

		public bool IsAlwaysUnique { get; set; }

		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			if (column != null)
			{
				AllowNulls = column.Nullable;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of the weighted lists: the items (Values), which start as the column type's
	/// defaults, and the column's type name, precision and scale that numbers are fitted to.
	/// </summary>
	[Serializable]
	public abstract class WeightedListGeneratorOptions : GeneratorOptions, INullableOptions, IPrecisionScaleOptions
	{
		protected WeightedListGeneratorOptions()
		{
		}

		protected WeightedListGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public List<WeightedListItem> Values { get; set; } = new List<WeightedListItem>();

		public string ColumnDataTypeName { get; set; }

		public int Precision { get; set; }

		/// <summary>
		/// 0 for a type with a precision but no scale; a type with neither keeps 10 digits of the
		/// fraction.
		/// </summary>
		public int Scale { get; set; }

		public bool AllowNulls { get; set; }

		public int NullProportion { get; set; } = 10;

		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			if (column == null)
			{
				return;
			}
			ColumnDataTypeName = column.DataType.Name;
			Precision = Math.Min(column.DataType.Precision ?? 28, 28);
			Scale = column.DataType.Scale ?? (column.DataType.Precision.HasValue ? 0 : 10);
			AllowNulls = column.Nullable;
			if (Values.Count == 0)
			{
				Values = GetDefaultValues(column.DataType).ToList();
			}
		}

		protected abstract IEnumerable<WeightedListItem> GetDefaultValues(DgColumnType columnType);
	}
}

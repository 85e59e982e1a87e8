using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.Compare.Data;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A table (or view) of a data comparison: its source and target, the columns compared (those
	/// of both sides), the key its rows are matched by, and every row compared with its state (none
	/// before it is compared). Include tells whether the comparison compares it, IncludeInScript
	/// whether the synchronization script takes it. The object is Equal when all its rows are.
	/// </summary>
	public class DataComparisonObject : IComparisonObject
	{
		public DataComparisonObject(ComparedObject source, ComparedObject target, IList<string> columns, IList<string> keyColumns)
		{
			Source = source;
			Target = target;
			Columns = columns;
			KeyColumns = keyColumns;
		}

		public ComparedObject Source { get; }

		public ComparedObject Target { get; }

		public string Name => (Source ?? Target).Name;

		public string ObjectType => (Source ?? Target).ObjectType;

		public IList<string> Columns { get; }

		public IList<string> KeyColumns { get; }

		public IList<RowDifference> Rows { get; set; } = new List<RowDifference>();

		public int OnlyInSourceCount => Count(ComparisonState.OnlyInSource);

		public int OnlyInTargetCount => Count(ComparisonState.OnlyInTarget);

		public int DifferentCount => Count(ComparisonState.Different);

		public int EqualCount => Count(ComparisonState.Equal);

		public ComparisonState State => Rows.All(r => r.State == ComparisonState.Equal) ? ComparisonState.Equal : ComparisonState.Different;

		public bool Include { get; set; } = true;

		public bool IncludeInScript { get; set; } = true;

		private int Count(ComparisonState state) => Rows.Count(r => r.State == state);
	}
}

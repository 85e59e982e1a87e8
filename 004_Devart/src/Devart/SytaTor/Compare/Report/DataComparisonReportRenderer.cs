/*
 * The base of the data comparison reports. It holds the comparison, a value serializer and a DML
 * generator, and yields one five-cell row per differing row for the CSV and HTML renderers to
 * write.
 */
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare.Data;
using Devart.SytaTor.Compare.Data.Synchronization;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// The base of a data comparison's reports: a row a row that differs, with its table, state,
	/// the values of each side and the statement that synchronizes it.
	/// </summary>
	public abstract class DataComparisonReportRenderer : ReportRenderer
	{
		private readonly IDataSerializer serializer;
		private readonly IDmlGenerator dmlGenerator;

		protected DataComparisonReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison, IDataSerializer serializer, IDmlGenerator dmlGenerator)
			: base(options)
		{
			Comparison = comparison;
			this.serializer = serializer;
			this.dmlGenerator = dmlGenerator;
		}

		public DataComparison Comparison { get; }

		/// <summary>
		/// A missing provider passes null, which string.Format writes as empty.
		/// </summary>
		protected string Title => string.Format(CompareSR.DataComparisonReportTitle, Comparison.SourceProvider?.DisplayName, Comparison.TargetProvider?.DisplayName);

		protected IList<string> Header => new[] { CompareSR.Report_Table, CompareSR.Report_State, CompareSR.Report_Source, CompareSR.Report_Target, CompareSR.Report_Statement };

		protected IEnumerable<IList<string>> GetRows()
		{
			// A comparison with no result yields no rows.
			IEnumerable<DataComparisonObject> tables = Comparison.Result?.ComparisonObjects.OfType<DataComparisonObject>() ?? Enumerable.Empty<DataComparisonObject>();
			foreach (DataComparisonObject table in tables)
			{
				// Equal rows are left out, so a table whose rows are all equal adds nothing.
				foreach (RowDifference row in table.Rows.Where(r => r.State != ComparisonState.Equal))
				{
					// Cells follow Header's order. The table is named by its source object, or by
					// its target when the source is absent. The statement cell is null when there
					// is no generator.
					yield return new[] { (table.Source ?? table.Target).FullName, row.State.GetText(), Serialize(row.SourceValues), Serialize(row.TargetValues),
						dmlGenerator?.Generate(table, row, true, true, null) };
				}
			}
		}

		private string Serialize(object[] values)
		{
			if (values == null)
			{
				return string.Empty;
			}
			// Values are joined with ", ". Without a serializer, ToString is used and a null value
			// shows as an empty entry; for example, {1, null, "A"} gives "1, , A".
			return string.Join(", ", values.Select(v => serializer != null ? serializer.Serialize(v) : v?.ToString()));
		}
	}
}

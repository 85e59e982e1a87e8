/*
 * Renders the base class's data comparison report as CSV, writing its header and its rows through
 * the base's CSV writer.
 */
using System.IO;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare.Data.Synchronization;
using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// An Oracle data comparison's report as CSV.
	/// </summary>
	public class OracleDataComparisonCsvReportRenderer : DataComparisonReportRenderer
	{
		public OracleDataComparisonCsvReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison, IDataSerializer serializer, IDmlGenerator dmlGenerator)
			: base(options, comparison, serializer, dmlGenerator)
		{
		}

		public override void Render(TextWriter writer)
		{
			// GetRows is lazy, so the comparison is walked while the CSV is being written.
			WriteCsv(writer, Header, GetRows());
		}
	}
}

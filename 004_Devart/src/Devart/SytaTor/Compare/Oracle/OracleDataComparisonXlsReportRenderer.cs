/*
 * Renders an Oracle data comparison's report by handing the title, header and rows that the base
 * renderer supplies to its spreadsheet writer; the constructor only passes its arguments to the
 * base.
 */
using System.IO;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare.Data.Synchronization;
using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// An Oracle data comparison's report as an Excel XML workbook (SpreadsheetML).
	/// </summary>
	public class OracleDataComparisonXlsReportRenderer : DataComparisonReportRenderer
	{
		public OracleDataComparisonXlsReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison, IDataSerializer serializer, IDmlGenerator dmlGenerator)
			: base(options, comparison, serializer, dmlGenerator)
		{
		}

		public override void Render(TextWriter writer)
		{
			// Title, Header and GetRows() are evaluated in that order, all before WriteSpreadsheet
			// starts writing.
			WriteSpreadsheet(writer, Title, Header, GetRows());
		}
	}
}

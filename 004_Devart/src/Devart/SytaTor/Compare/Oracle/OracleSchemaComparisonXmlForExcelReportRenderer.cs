using System.IO;
using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// An Oracle schema comparison's report as an Excel XML workbook (SpreadsheetML).
	/// </summary>
	public class OracleSchemaComparisonXmlForExcelReportRenderer : SchemaComparisonReportRenderer
	{
		public OracleSchemaComparisonXmlForExcelReportRenderer(ComparisonReportOptionGroup options, IStorageComparison comparison)
			: base(options, comparison)
		{
		}

		public override void Render(TextWriter writer)
		{
			WriteSpreadsheet(writer, Title, Header, GetRows());
		}
	}
}

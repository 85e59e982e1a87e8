using System.IO;
using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// An Oracle schema comparison's report as an HTML table, which Excel opens as a sheet.
	/// </summary>
	public class OracleSchemaComparisonXlsReportRenderer : SchemaComparisonReportRenderer
	{
		public OracleSchemaComparisonXlsReportRenderer(ComparisonReportOptionGroup options, IStorageComparison comparison)
			: base(options, comparison)
		{
		}

		public override void Render(TextWriter writer)
		{
			WriteHtml(writer, Title, Header, GetRows(), null);
		}
	}
}

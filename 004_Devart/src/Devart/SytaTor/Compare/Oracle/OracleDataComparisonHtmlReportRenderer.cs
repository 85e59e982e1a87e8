/*
 * Renders the base class's data comparison report as an HTML page, adding the base's title to the
 * same header and rows the CSV form uses.
 */
using System.IO;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare.Data.Synchronization;
using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// An Oracle data comparison's report as an HTML page.
	/// </summary>
	public class OracleDataComparisonHtmlReportRenderer : DataComparisonReportRenderer
	{
		public OracleDataComparisonHtmlReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison, IDataSerializer serializer, IDmlGenerator dmlGenerator)
			: base(options, comparison, serializer, dmlGenerator)
		{
		}

		public override void Render(TextWriter writer)
		{
			// The title names the two sides' providers, and the rows are produced as WriteHtml
			// consumes them.
			WriteHtml(writer, Title, Header, GetRows(), null);
		}
	}
}

using System.IO;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// A schema comparison's HTML report: the objects' table, then the synchronization script.
	/// </summary>
	public class SchemaComparisonHtmlReportRenderer : SchemaComparisonReportRenderer
	{
		private readonly SchemaSynchronization synchronization;

		public SchemaComparisonHtmlReportRenderer(ComparisonReportOptionGroup options, IStorageComparison comparison, SchemaSynchronization synchronization, IIocContainer container)
			: base(options, comparison)
		{
			this.synchronization = synchronization;
		}

		public override void Render(TextWriter writer)
		{
			WriteHtml(writer, Title, Header, GetRows(), synchronization?.BuildScript());
		}
	}
}

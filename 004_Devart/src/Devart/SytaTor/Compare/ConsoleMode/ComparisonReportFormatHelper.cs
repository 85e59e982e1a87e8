using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare.ConsoleMode
{
	/// <summary>
	/// The report options of a comparison type (the formats its reports have), and each format's
	/// file extension.
	/// </summary>
	public class ComparisonReportFormatHelper
	{
		public ComparisonReportOptionGroup OptionGroup { get; private set; }

		public void Initialize(ComparisonType comparisonType)
		{
			OptionGroup = new ComparisonReportOptionGroup
			{
				EnabledReports = comparisonType == ComparisonType.Schemas
					? ReportType.Html | ReportType.Xls | ReportType.Xml | ReportType.XmlForExcel
					: ReportType.Html | ReportType.Xls | ReportType.Csv
			};
		}

		public static string GetFileExtension(ReportType reportType)
		{
			switch (reportType)
			{
				case ReportType.Xls:
					return ".xls";
				case ReportType.Xml:
				case ReportType.XmlForExcel:
					return ".xml";
				case ReportType.Csv:
					return ".csv";
				default:
					return ".html";
			}
		}
	}
}

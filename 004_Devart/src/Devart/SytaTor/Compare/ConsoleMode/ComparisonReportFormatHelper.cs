using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare.ConsoleMode
{
	/// <summary>
	/// The report options of a comparison type (the formats its reports have).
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
	}
}

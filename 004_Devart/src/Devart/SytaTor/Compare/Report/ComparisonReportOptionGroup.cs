using System.ComponentModel;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// The options of a comparison report: its format (one of EnabledReports) and file.
	/// </summary>
	public class ComparisonReportOptionGroup : OptionGroupBase
	{
		public ComparisonReportOptionGroup()
		{
			SetDefaults();
		}

		[Persistent]
		[DefaultValue(ReportType.Html)]
		public ReportType ReportType { get; set; }

		[Persistent]
		[DefaultValue(ReportType.Html | ReportType.Xls | ReportType.Xml | ReportType.XmlForExcel | ReportType.Csv)]
		public ReportType EnabledReports { get; set; }

		[Persistent]
		[DefaultValue("")]
		public string FileName { get; set; }
	}
}

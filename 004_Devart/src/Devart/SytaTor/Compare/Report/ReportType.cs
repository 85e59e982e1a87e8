using System;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// The formats of a comparison report.
	/// </summary>
	[Flags]
	public enum ReportType
	{
		Html = 1,
		Xls = 2,
		Xml = 4,
		XmlForExcel = 8,
		Csv = 16
	}
}

/*
 * Oracle LOB cell value that formats OracleDate and OracleTimeStamp content through a lazily
 * created grid formatter and leaves all other content and formats to the base Lob.
 */
using System;
using Devart.Data.Oracle;
using Devart.SytaTor;

namespace Devart.SytaTor.Compare.Oracle
{
	internal class OracleLobValue : Lob
	{
		private readonly Lazy<OracleDateTimeGridFormatter> formatter;

		public OracleLobValue(bool isSource) : base(isSource)
		{
			formatter = new Lazy<OracleDateTimeGridFormatter>(() => new OracleDateTimeGridFormatter());
		}

		protected override void Dispose(bool disposing)
		{
			// The formatter exists only once a date or timestamp has been formatted as text, so
			// disposal touches it only in that case.
			if (formatter.IsValueCreated)
				formatter.Value.Dispose();
			base.Dispose(disposing);
		}

		public override object GetFormattedValue(LobFormat format)
		{
			if (Content is OracleDate || Content is OracleTimeStamp)
			{
				if (LobFormatDetector.IsText(format))
					return formatter.Value.FormatCellValue(Content);
				else if (format == LobFormat.Binary)
					return AsBinary(GetFormattedValue(LobFormat.Text));
			}
			return base.GetFormattedValue(format);
		}
	}
}

/*
 * Render() opens the options' file and passes the writer to the subclass's Render(TextWriter).
 * That override chooses one of the three static writers, giving it a title, a header and rows of
 * cells. Each writer turns a null cell into an empty one and escapes text for its format.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// The base of the report renderers: a report is a title and a table (header and rows), written
	/// as an HTML page, as CSV, or as an Excel XML workbook (SpreadsheetML); a renderer may add
	/// text after the table (the synchronization script).
	/// </summary>
	public abstract class ReportRenderer : IReportRenderer
	{
		protected ReportRenderer(ComparisonReportOptionGroup options)
		{
			Options = options;
		}

		public ComparisonReportOptionGroup Options { get; }

		/// <summary>
		/// Writes the report to the options' FileName.
		/// </summary>
		public void Render()
		{
			// Passing false overwrites any existing file instead of appending to it. The using
			// block closes the file even when rendering throws.
			using (var writer = new StreamWriter(Options.FileName, false, Encoding.UTF8))
			{
				Render(writer);
			}
		}

		public abstract void Render(TextWriter writer);

		protected static void WriteHtml(TextWriter writer, string title, IList<string> header, IEnumerable<IList<string>> rows, string text)
		{
			writer.WriteLine("<!DOCTYPE html>");
			// The title is HTML-encoded in both places it appears. The declared charset matches
			// the UTF-8 writer.
			writer.WriteLine("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(title) + "</title></head><body>");
			writer.WriteLine("<h1>" + WebUtility.HtmlEncode(title) + "</h1>");
			writer.WriteLine("<table border=\"1\">");
			writer.WriteLine("<tr>" + string.Concat(header.Select(h => "<th>" + WebUtility.HtmlEncode(h) + "</th>")) + "</tr>");
			foreach (IList<string> row in rows)
			{
				writer.WriteLine("<tr>" + string.Concat(row.Select(c => "<td>" + WebUtility.HtmlEncode(c ?? string.Empty) + "</td>")) + "</tr>");
			}
			writer.WriteLine("</table>");
			// When the text is null or empty, no pre block is written, as with the XLS renderer's
			// null.
			if (!string.IsNullOrEmpty(text))
			{
				writer.WriteLine("<pre>" + WebUtility.HtmlEncode(text) + "</pre>");
			}
			writer.WriteLine("</body></html>");
		}

		protected static void WriteCsv(TextWriter writer, IList<string> header, IEnumerable<IList<string>> rows)
		{
			// The header goes first and is quoted the same way as each row.
			foreach (IList<string> row in new[] { header }.Concat(rows))
			{
				// Every field is quoted and its quotes are doubled, so a"b becomes "a""b". Commas
				// and line breaks inside a value stay in its field.
				writer.WriteLine(string.Join(",", row.Select(c => "\"" + (c ?? string.Empty).Replace("\"", "\"\"") + "\"")));
			}
		}

		protected static void WriteSpreadsheet(TextWriter writer, string title, IList<string> header, IEnumerable<IList<string>> rows)
		{
			writer.WriteLine("<?xml version=\"1.0\"?>");
			writer.WriteLine("<?mso-application progid=\"Excel.Sheet\"?>");
			writer.WriteLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
			// Excel limits worksheet names to 31 characters. The title is cut before it is
			// escaped, so an entity is never split.
			writer.WriteLine("<Worksheet ss:Name=\"" + SecurityElement.Escape(title.Length > 31 ? title.Substring(0, 31) : title) + "\"><Table>");
			foreach (IList<string> row in new[] { header }.Concat(rows))
			{
				// Each cell is typed String, so numbers and dates stay text.
				writer.WriteLine("<Row>" + string.Concat(row.Select(c => "<Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(c ?? string.Empty) + "</Data></Cell>")) + "</Row>");
			}
			writer.WriteLine("</Table></Worksheet></Workbook>");
		}
	}
}

/*
 * Turns a list of DocPage objects into files in a folder. FileName names the output folder, not a
 * single file, and each page is written under its own File name inside it. The HTML and Markdown
 * writers follow the same layout: breadcrumbs, a logo on the index page only, the title, a
 * property table, then sections with optional text or script, a table of rows and a bullet list. A
 * DocText becomes a link when it carries a File and plain text otherwise.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Devart.SytaTor.Documenter.Generation
{
	/// <summary>
	/// Writes the pages of a document in a format.
	/// </summary>
	internal abstract class DocumentWriter
	{
		protected DocumentWriter(string fileName)
		{
			FileName = fileName;
		}

		public string FileName { get; }

		public abstract void Write(IList<DocPage> pages, GenerationModel cover);

		/// <summary>
		/// The cover's logo copied into the folder: its file name there, or null.
		/// </summary>
		protected string CopyLogo(GenerationModel cover)
		{
			// Returns null when no logo is set or the file is missing, and the callers then skip
			// the image.
			if (string.IsNullOrEmpty(cover.TitleImage) || !File.Exists(cover.TitleImage))
				return null;
			// The copy is named logo plus the source extension, so a source image brand.png
			// becomes logo.png in the folder.
			string logo = "logo" + Path.GetExtension(cover.TitleImage);
			// Overwrites an earlier logo; the folder must already exist, which is why both writers
			// create it before calling this.
			File.Copy(cover.TitleImage, Path.Combine(FileName, logo), true);
			return logo;
		}
	}

	/// <summary>
	/// A folder of HTML pages: index.html and a page each.
	/// </summary>
	internal class HtmlDocumentWriter : DocumentWriter
	{
		public HtmlDocumentWriter(string fileName)
			: base(fileName)
		{
		}

		public override void Write(IList<DocPage> pages, GenerationModel cover)
		{
			// Creating the folder does nothing when it already exists, so writing again replaces
			// page files in place.
			Directory.CreateDirectory(FileName);
			string logo = CopyLogo(cover);
			foreach (DocPage page in pages)
			{
				var html = new StringBuilder();
				// Every piece of page text passes through Encode before it goes into the markup.
				html.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>").Append(Encode(page.Title)).Append("</title>\n")
					.Append("<style>body{font-family:sans-serif;margin:2em}table{border-collapse:collapse}td,th{border:1px solid #ccc;padding:2px 6px;text-align:left}pre{background:#f4f4f4;padding:6px}</style></head><body>\n");
				if (page.Breadcrumbs.Count > 0)
					html.Append("<p class=\"breadcrumbs\">").Append(string.Join(" &gt; ", page.Breadcrumbs.Select(Link))).Append("</p>\n");
				// The logo appears only on the index page.
				if (logo != null && page.File == "index.html")
					html.Append("<img src=\"").Append(logo).Append("\" alt=\"\">\n");
				html.Append("<h1>").Append(Encode(page.Title)).Append("</h1>\n");
				if (page.Properties.Count > 0)
				{
					html.Append("<table class=\"properties\">\n");
					foreach (var property in page.Properties)
						html.Append("<tr><th>").Append(Encode(property.Key)).Append("</th><td>").Append(Link(property.Value)).Append("</td></tr>\n");
					html.Append("</table>\n");
				}
				foreach (DocSection section in page.Sections)
				{
					html.Append("<h2>").Append(Encode(section.Title)).Append("</h2>\n");
					if (section.Text != null)
						html.Append(section.IsScript ? "<pre>" : "<p>").Append(Encode(section.Text)).Append(section.IsScript ? "</pre>\n" : "</p>\n");
					if (section.Rows.Count > 0)
					{
						// The table is written only when there are rows; its header comes from
						// Columns.
						html.Append("<table>\n<tr>").Append(string.Concat(section.Columns.Select(c => "<th>" + Encode(c) + "</th>"))).Append("</tr>\n");
						foreach (List<DocText> row in section.Rows)
							html.Append("<tr>").Append(string.Concat(row.Select(c => "<td>" + Link(c) + "</td>"))).Append("</tr>\n");
						html.Append("</table>\n");
					}
					if (section.Items.Count > 0)
						html.Append("<ul>\n").Append(string.Concat(section.Items.Select(i => "<li>" + Link(i) + "</li>\n"))).Append("</ul>\n");
				}
				html.Append("</body></html>\n");
				File.WriteAllText(Path.Combine(FileName, page.File), html.ToString());
			}
		}

		private static string Encode(string text) => WebUtility.HtmlEncode(text);

		/// <summary>
		/// Both the href and the text are HTML-encoded; a DocText with no File is written as plain
		/// text.
		/// </summary>
		private static string Link(DocText text) => text.File == null ? Encode(text.Text) : "<a href=\"" + Encode(text.File) + "\">" + Encode(text.Text) + "</a>";
	}

	/// <summary>
	/// A folder of Markdown pages: index.md and a page each.
	/// </summary>
	internal class MarkdownDocumentWriter : DocumentWriter
	{
		public MarkdownDocumentWriter(string fileName)
			: base(fileName)
		{
		}

		public override void Write(IList<DocPage> pages, GenerationModel cover)
		{
			Directory.CreateDirectory(FileName);
			string logo = CopyLogo(cover);
			foreach (DocPage page in pages)
			{
				var md = new StringBuilder();
				if (page.Breadcrumbs.Count > 0)
					md.Append(string.Join(" > ", page.Breadcrumbs.Select(Link))).Append("\n\n");
				// The logo appears only on the index page.
				if (logo != null && page.File == "index.md")
					md.Append("![](").Append(logo).Append(")\n\n");
				md.Append("# ").Append(Escape(page.Title)).Append("\n\n");
				if (page.Properties.Count > 0)
				{
					// Markdown tables need a header row, so the property table gets an empty one.
					md.Append("| | |\n|---|---|\n");
					foreach (var property in page.Properties)
						md.Append("| ").Append(Escape(property.Key)).Append(" | ").Append(Link(property.Value)).Append(" |\n");
					md.Append('\n');
				}
				foreach (DocSection section in page.Sections)
				{
					md.Append("## ").Append(Escape(section.Title)).Append("\n\n");
					if (section.Text != null)
						md.Append(section.IsScript ? "```sql\n" + section.Text + "\n```" : Escape(section.Text)).Append("\n\n");
					if (section.Rows.Count > 0)
					{
						// For columns Name and Type this writes the header line "| Name | Type |"
						// followed by the separator line "|---|---|".
						md.Append("| ").Append(string.Join(" | ", section.Columns.Select(Escape))).Append(" |\n|")
							.Append(string.Concat(section.Columns.Select(c => "---|"))).Append('\n');
						foreach (List<DocText> row in section.Rows)
							md.Append("| ").Append(string.Join(" | ", row.Select(Link))).Append(" |\n");
						md.Append('\n');
					}
					foreach (DocText item in section.Items)
						md.Append("- ").Append(Link(item)).Append('\n');
					// A blank line follows the list only when there was one.
					if (section.Items.Count > 0)
						md.Append('\n');
				}
				File.WriteAllText(Path.Combine(FileName, page.File), md.ToString());
			}
		}

		/// <summary>
		/// Pipes are escaped so text cannot split a table cell, and line breaks become spaces so a
		/// value stays on one line. For example, a|b, CR LF, c becomes a\|b c.
		/// </summary>
		private static string Escape(string text) => text.Replace("|", "\\|").Replace("\r", string.Empty).Replace("\n", " ");

		/// <summary>
		/// The link target is used as is; only the link text is escaped.
		/// </summary>
		private static string Link(DocText text) => text.File == null ? Escape(text.Text) : "[" + Escape(text.Text) + "](" + text.File + ")";
	}
}

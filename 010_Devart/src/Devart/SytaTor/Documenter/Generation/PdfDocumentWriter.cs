/*
 * Renders a list of DocPage objects into a PDF with PDFsharp, drawing from top to bottom with a
 * single cursor, y. Write opens each DocPage on a fresh PDF page through NewPage. It then hands
 * titles, sections and bullets to Paragraph, and properties and tables to Row. Both wrap text with
 * Wrap and call NewPage when the next line or row would cross the bottom margin. Wrap measures
 * text with the current XGraphics, so a page must exist before any text is laid out.
 * SystemFontResolver supplies the font files PDFsharp needs, and it must be installed before the
 * first XFont is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Devart.SytaTor.Documenter.Generation
{
	/// <summary>
	/// A PDF file (PDFsharp): each page of the document starts a new PDF page; text wraps at the
	/// margins and flows on to further pages; a table's columns share the width.
	/// </summary>
	internal class PdfDocumentWriter : DocumentWriter
	{
		/// <summary>
		/// Points left blank on every side of the page; Width and the bottom-of-page test in
		/// Paragraph and Row both subtract it.
		/// </summary>
		private const double Margin = 40;
		private PdfDocument document;
		private XGraphics graphics;
		/// <summary>
		/// Top of the next line, in points from the page's top edge; NewPage resets it to Margin,
		/// and every drawn line or row moves it down.
		/// </summary>
		private double y;
		/// <summary>
		/// Field initializers run in order, so these Font calls install the font resolver before
		/// the code font below is created.
		/// </summary>
		private readonly XFont title = Font(16, true), heading = Font(12, true), text = Font(9, false), bold = Font(9, true);
		private readonly XFont code = new XFont(SystemFontResolver.Monospace, 8, XFontStyleEx.Regular);

		public PdfDocumentWriter(string fileName)
			: base(fileName)
		{
		}

		private static XFont Font(double size, bool isBold)
		{
			// Install only sets the resolver when none is set yet, so calling it for each font
			// leaves the first resolver in place.
			SystemFontResolver.Install();
			return new XFont(SystemFontResolver.Sans, size, isBold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
		}

		/// <summary>
		/// Usable line width, for example 595 − 80 = 515 points on a 595-point-wide page; it reads
		/// the current page, so it is only valid after NewPage.
		/// </summary>
		private double Width => graphics.PageSize.Width - 2 * Margin;

		public override void Write(IList<DocPage> pages, GenerationModel cover)
		{
			document = new PdfDocument();
			// Content streams stay uncompressed in the saved file.
			document.Options.NoCompression = true;
			// The first page's title names the PDF, so pages must hold at least one entry.
			document.Info.Title = pages[0].Title;
			foreach (DocPage page in pages)
			{
				NewPage();
				// Only pages whose file name starts with "index" get the title image, and only
				// when its path is set and the file exists.
				if (page.File.StartsWith("index", StringComparison.Ordinal) && !string.IsNullOrEmpty(cover.TitleImage) && File.Exists(cover.TitleImage))
				{
					using (XImage logo = XImage.FromFile(cover.TitleImage))
					{
						// Caps the image at 80 points high and scales the width by the same
						// factor: a 200 × 100 point image draws at 160 × 80, while a 50 × 40 one
						// keeps its size.
						double height = Math.Min(80, logo.PointHeight);
						graphics.DrawImage(logo, Margin, y, logo.PointWidth * height / logo.PointHeight, height);
						y += height + 10;
					}
				}
				if (page.Breadcrumbs.Count > 0)
					Paragraph(string.Join(" > ", page.Breadcrumbs.Select(b => b.Text)), text, 0);
				Paragraph(page.Title, title, 0);
				foreach (var property in page.Properties)
					Row(new[] { property.Key, property.Value.Text }, new[] { bold, text });
				foreach (DocSection section in page.Sections)
				{
					// Six points of space set each section off from what is above it.
					y += 6;
					Paragraph(section.Title, heading, 0);
					if (section.Text != null)
						Paragraph(section.Text, section.IsScript ? code : text, 0);
					if (section.Rows.Count > 0)
					{
						// The column titles form a bold header row; the data rows follow in the
						// body font, one cell per column.
						Row(section.Columns.ToArray(), section.Columns.Select(c => bold).ToArray());
						foreach (List<DocText> row in section.Rows)
							Row(row.Select(c => c.Text).ToArray(), row.Select(c => text).ToArray());
					}
					// Bullets are indented 8 points, so they wrap at Width − 8.
					foreach (DocText item in section.Items)
						Paragraph("• " + item.Text, text, 8);
				}
			}
			// The last page's graphics are released before Save, as NewPage does for each earlier
			// page.
			graphics?.Dispose();
			document.Save(FileName);
		}

		private void NewPage()
		{
			// Only one XGraphics is open at a time; the previous page's is disposed before the
			// next page is drawn on.
			graphics?.Dispose();
			graphics = XGraphics.FromPdfPage(document.AddPage());
			y = Margin;
		}

		/// <summary>
		/// The text's lines, each as wide as fits.
		/// </summary>
		private List<string> Wrap(string value, XFont font, double width)
		{
			var lines = new List<string>();
			// Null becomes one empty line; carriage returns are dropped and each newline starts a
			// new paragraph, so blank input lines stay as empty lines.
			foreach (string paragraph in (value ?? string.Empty).Replace("\r", string.Empty).Split('\n'))
			{
				string line = string.Empty;
				// Words are split on single spaces, so runs of spaces yield empty words that keep
				// their spacing.
				foreach (string word in paragraph.Split(' '))
				{
					string candidate = line.Length == 0 ? word : line + " " + word;
					// Greedy fill: when adding the word overflows, the line so far is emitted and
					// the word starts the next. For example, if "alpha beta" measures 110 against
					// a width of 100, "alpha" is emitted and the line becomes "beta". The first
					// word of a line is always taken.
					if (line.Length > 0 && graphics.MeasureString(candidate, font).Width > width)
					{
						lines.Add(line);
						line = word;
					}
					else
					{
						line = candidate;
					}
					// A single word wider than the column is cut. fit shrinks from one short of
					// the length until the prefix fits or reaches 1; that prefix is emitted and
					// the rest goes round again. The loop stops once the rest fits or is one
					// character long.
					while (graphics.MeasureString(line, font).Width > width && line.Length > 1)
					{
						int fit = line.Length - 1;
						while (fit > 1 && graphics.MeasureString(line.Substring(0, fit), font).Width > width)
							fit--;
						lines.Add(line.Substring(0, fit));
						line = line.Substring(fit);
					}
				}
				// The last, unfinished line of each paragraph is always emitted, even when it is
				// empty.
				lines.Add(line);
			}
			return lines;
		}

		private void Paragraph(string value, XFont font, double indent)
		{
			foreach (string line in Wrap(value, font, Width - indent))
			{
				double height = font.GetHeight();
				// The page-break test runs per line, so a long paragraph flows across pages line
				// by line.
				if (y + height > graphics.PageSize.Height - Margin)
					NewPage();
				graphics.DrawString(line, font, XBrushes.Black, new XRect(Margin + indent, y, Width - indent, height), XStringFormats.TopLeft);
				y += height;
			}
			// Two points of space follow each paragraph.
			y += 2;
		}

		private void Row(string[] cells, XFont[] fonts)
		{
			// Columns share the width equally: three cells on a 515-point line get 171.67 points
			// each, and their text wraps 4 points short of that to leave a gap.
			double width = Width / cells.Length;
			List<string>[] lines = cells.Select((c, i) => Wrap(c, fonts[i], width - 4)).ToArray();
			// Row height is the tallest cell's line count times the 9-point body line height; bold
			// cells use it too, since both fonts have the same size.
			double height = lines.Max(l => l.Count) * text.GetHeight();
			// The whole row moves to a new page when it would cross the bottom margin; a row is
			// never split.
			if (y + height > graphics.PageSize.Height - Margin)
				NewPage();
			for (int i = 0; i < cells.Length; i++)
			{
				for (int l = 0; l < lines[i].Count; l++)
					graphics.DrawString(lines[i][l], fonts[i], XBrushes.Black, new XRect(Margin + i * width, y + l * text.GetHeight(), width - 4, text.GetHeight()), XStringFormats.TopLeft);
			}
			y += height + 2;
		}
	}

	/// <summary>
	/// PDFsharp's fonts from the system's: DejaVu Sans (bold too) and DejaVu Sans Mono, found under
	/// the fonts folders (Linux's /usr/share/fonts, Windows' Fonts).
	/// </summary>
	internal class SystemFontResolver : IFontResolver
	{
		public const string Sans = "DejaVu Sans";
		public const string Monospace = "DejaVu Sans Mono";

		private static readonly string[] Folders = { "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };

		public static void Install()
		{
			// Sets the process-wide PDFsharp resolver only when none is set yet, leaving any
			// earlier resolver in place.
			if (GlobalFontSettings.FontResolver == null)
				GlobalFontSettings.FontResolver = new SystemFontResolver();
		}

		public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
		{
			// Maps a family to a face file name: the monospace family to one face, and any other
			// family to the bold or regular sans face. Italic is not distinguished.
			string face = familyName == Monospace ? "DejaVuSansMono" : isBold ? "DejaVuSans-Bold" : "DejaVuSans";
			return new FontResolverInfo(face);
		}

		public byte[] GetFont(string faceName)
		{
			// Searches each existing fonts folder recursively for faceName plus ".ttf" and takes
			// the first match; the empty-path check skips a special folder the platform does not
			// define.
			string file = Folders.Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f))
				.SelectMany(f => Directory.EnumerateFiles(f, faceName + ".ttf", SearchOption.AllDirectories)).FirstOrDefault();
			// When no file matches, a FileNotFoundException naming the face is thrown, and the PDF
			// render stops.
			if (file == null)
				throw new FileNotFoundException(string.Format(DocumenterSR.FontNotFound, faceName));
			return File.ReadAllBytes(file);
		}
	}
}

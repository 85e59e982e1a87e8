using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Devart.SytaTor.Documenter.Model;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.Documenter.Generation
{
	public class OutputSettings
	{
		public FileFormat FileFormat { get; set; }
	}

	/// <summary>
	/// Writes the documentation model as a document: the index (the cover page and the servers),
	/// then a page for each included server, database and object of a section (the objects of a
	/// collection). A page holds its breadcrumbs (the pages above it, if the cover enables them),
	/// its properties and its included sections: a text, a script, a table of listed objects (a
	/// row each, their properties and descriptions as columns), a list of values or links. The
	/// format is the output settings' (ApplyOptions: the options').
	/// </summary>
	internal class DocumentGenerator
	{
		public DocumentGenerator(string fileName, GenerationOptions generationOptions)
		{
			FileName = fileName;
			GenerationOptions = generationOptions;
		}

		public string FileName { get; }

		public GenerationOptions GenerationOptions { get; }

		public OutputSettings OutputSettings { get; } = new OutputSettings();

		public virtual void ApplyOptions()
		{
			OutputSettings.FileFormat = GenerationOptions.FileFormat;
		}

		public void Generate(DocModel root, IProgress progress)
		{
			ApplyOptions();
			GenerationModel cover = root.GetPropertyValue<GenerationModel>("CoverPage") ?? new GenerationModel();
			List<DocPage> pages = new PageBuilder(root, cover, OutputSettings.FileFormat).Build();
			progress?.StartProgress(DocumenterSR.GenerateCommandLineProgressTitle);
			DocumentWriter writer = OutputSettings.FileFormat == FileFormat.Pdf ? new PdfDocumentWriter(FileName)
				: OutputSettings.FileFormat == FileFormat.Markdown ? (DocumentWriter)new MarkdownDocumentWriter(FileName) : new HtmlDocumentWriter(FileName);
			writer.Write(pages, cover);
			progress?.FinishProgress();
		}
	}

	/// <summary>
	/// A piece of text, a link when File names the page it leads to.
	/// </summary>
	internal class DocText
	{
		public DocText(string text, string file = null)
		{
			Text = text ?? string.Empty;
			File = file;
		}

		public string Text { get; }

		public string File { get; }
	}

	internal class DocSection
	{
		public string Title;
		public string Text;
		public bool IsScript;
		public List<string> Columns = new List<string>();
		public List<List<DocText>> Rows = new List<List<DocText>>();
		public List<DocText> Items = new List<DocText>();
	}

	internal class DocPage
	{
		public string File;
		public string Title;
		public string ObjectType;
		public List<DocText> Breadcrumbs = new List<DocText>();
		public List<KeyValuePair<string, DocText>> Properties = new List<KeyValuePair<string, DocText>>();
		public List<DocSection> Sections = new List<DocSection>();
	}

	/// <summary>
	/// The pages of the document: which objects have one, their file names and their content.
	/// </summary>
	internal class PageBuilder
	{
		private readonly DocModel root;
		private readonly GenerationModel cover;
		private readonly string extension;
		private readonly Dictionary<IDocModel, string> files = new Dictionary<IDocModel, string>();

		public PageBuilder(DocModel root, GenerationModel cover, FileFormat format)
		{
			this.root = root;
			this.cover = cover;
			extension = format == FileFormat.Markdown ? ".md" : ".html";
		}

		public List<DocPage> Build()
		{
			var models = new List<IDocModel> { root };
			Collect(root, models);
			files[root] = "index" + extension;
			foreach (IDocModel model in models.Skip(1))
				files[model] = UniqueFile(model);
			return models.Select(BuildPage).ToList();
		}

		/// <summary>
		/// The included objects of the collections under the model, depth first.
		/// </summary>
		private void Collect(IDocModel model, List<IDocModel> models)
		{
			foreach (IProperty member in model.Members.Where(IsIncluded))
			{
				if (!(member.Value is DocModelCollection collection) || !collection.Included && !(member is IIncludable))
					continue;
				foreach (IDocModel item in collection.Where(i => i.Included))
				{
					models.Add(item);
					Collect(item, models);
				}
			}
		}

		private string UniqueFile(IDocModel model)
		{
			IDocModel owner = model.Owner;
			while (owner is IDocModelCollection)
				owner = owner.Owner;
			string name = Regex.Replace(model.ObjectType + "_" + (owner?.Name ?? string.Empty) + "_" + (model.Name ?? model.Id), @"[^\w.-]", "_");
			string file = name + extension;
			for (int n = 2; files.ContainsValue(file); n++)
				file = name + "_" + n + extension;
			return file;
		}

		private static bool IsIncluded(IProperty property) => property.Visible && (!(property is IIncludable includable) || includable.Included);

		private DocPage BuildPage(IDocModel model)
		{
			var page = new DocPage { File = files[model], Title = model == root ? Title : model.DisplayName, ObjectType = model.ObjectType };
			if (model != root && cover.EnableBreadcrumbs)
			{
				for (IDocModel step = model.Owner; step != null; step = step.Owner)
				{
					if (files.TryGetValue(step, out string file))
						page.Breadcrumbs.Insert(0, new DocText(step == root ? Title : step.DisplayName, file));
				}
			}
			if (model == root)
				AddCover(page);
			foreach (IProperty property in model.Properties.Where(p => p.Name != "Name" && IsIncluded(p)))
			{
				DocText value = Format(property.Value);
				if (value.Text.Length > 0)
					page.Properties.Add(new KeyValuePair<string, DocText>(property.DisplayName ?? property.Name, value));
			}
			foreach (IProperty member in model.Members.Where(IsIncluded))
			{
				DocSection section = BuildSection(member);
				if (section != null)
					page.Sections.Add(section);
			}
			return page;
		}

		private string Title => string.IsNullOrEmpty(cover.Title) ? DocumenterSR.DefaultDocumentName : cover.Title;

		private void AddCover(DocPage page)
		{
			void Add(string name, string value)
			{
				if (!string.IsNullOrEmpty(value))
					page.Properties.Add(new KeyValuePair<string, DocText>(name, new DocText(value)));
			}
			Add(DocumenterSR.PropertyNameDescription, cover.Description);
			Add(DocumenterSR.PropertyNameAuthor, cover.Author);
			Add(DocumenterSR.PropertyNameCreated, DateTime.Now.ToString(string.IsNullOrEmpty(cover.CreatedDateFormat) ? "d" : cover.CreatedDateFormat, CultureInfo.CurrentCulture));
			Add(DocumenterSR.PropertyNameCopyright, cover.Copyright);
		}

		private DocSection BuildSection(IProperty member)
		{
			var section = new DocSection { Title = member.DisplayName ?? member.Name };
			object value = member.Value;
			if (value == null)
				return null;
			if (value is string text)
			{
				if (text.Length == 0)
					return null;
				section.Text = text;
				section.IsScript = member.PresentationType == PresentationType.SqlScript || member.PresentationType == PresentationType.TextScript;
				return section;
			}
			if (value is DocModelCollection collection)
			{
				section.Items.AddRange(collection.Where(i => i.Included).Select(Link));
				return section.Items.Count == 0 ? null : section;
			}
			if (value is IEnumerable values)
			{
				List<object> items = values.Cast<object>().ToList();
				if (items.Count == 0)
					return null;
				if (items.All(i => i is IDocModel model && !files.ContainsKey(model)))
				{
					List<IDocModel> models = items.Cast<IDocModel>().ToList();
					section.Columns = models.SelectMany(Cells).Select(p => p.DisplayName ?? p.Name).Distinct().ToList();
					foreach (IDocModel model in models)
					{
						var row = new List<DocText> { new DocText(model.DisplayName) };
						foreach (string column in section.Columns)
							row.Add(Format(Cells(model).FirstOrDefault(p => (p.DisplayName ?? p.Name) == column)?.Value));
						section.Rows.Add(row);
					}
					section.Columns.Insert(0, DocumenterSR.PropertyNameName);
					return section;
				}
				section.Items.AddRange(items.Select(Format).Where(t => t.Text.Length > 0));
				return section.Items.Count == 0 ? null : section;
			}
			DocText single = Format(value);
			if (single.Text.Length == 0)
				return null;
			section.Items.Add(single);
			return section;
		}

		/// <summary>
		/// The cells of an object listed as a row: its properties, then its members that are no
		/// lists (a column's description).
		/// </summary>
		private static IEnumerable<IProperty> Cells(IDocModel model) =>
			model.Properties.Where(p => p.Name != "Name").Concat(model.Members.Where(m => !m.IsList)).Where(IsIncluded);

		private DocText Link(IDocModel model) => new DocText(model.DisplayName, files.TryGetValue(model, out string file) ? file : null);

		/// <summary>
		/// A value as the page shows it: an object by its name (a link to its page; a collection by
		/// the schema's or server's), a yes or no, a date, a list joined by commas.
		/// </summary>
		private DocText Format(object value)
		{
			switch (value)
			{
				case null:
					return new DocText(null);
				case IDocModel model:
					// A collection (an object's owner as the builders keep it) stands for the schema or
					// server it belongs to.
					while (model is IDocModelCollection && model.Owner != null)
						model = model.Owner;
					return Link(model);
				case bool flag:
					return new DocText(flag ? DocumenterSR.Yes : DocumenterSR.No);
				case DateTime date:
					return new DocText(date == DateTime.MinValue ? null : date.ToString("g", CultureInfo.CurrentCulture));
				case IServerInformation server:
					return new DocText(server.ServerVersion);
				case IDbObjectReference reference:
					return new DocText(string.Join(".", reference.GetFullName().Where(n => !string.IsNullOrEmpty(n))));
				case string text:
					return new DocText(text);
				case IEnumerable list:
					return new DocText(string.Join(", ", list.Cast<object>().Select(i => Format(i).Text).Where(t => t.Length > 0)));
				default:
					return new DocText(Convert.ToString(value, CultureInfo.CurrentCulture));
			}
		}
	}
}

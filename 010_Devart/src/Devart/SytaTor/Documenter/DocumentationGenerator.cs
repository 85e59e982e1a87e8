using System;
using System.IO;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.SytaTor.Documenter.Generation;
using Devart.SytaTor.Documenter.Model;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// Loads the databases to document and writes the document: HTML or Markdown into a folder
	/// (index and a page per object), PDF into a file, named by the options (Output, else the
	/// cover's title; a time stamp after it unless AppendTimestamp is off) in their Path.
	/// </summary>
	public class DocumentationGenerator
	{
		public DocumentationGenerator(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		public Task LoadDatabasesAsync(DocModel[] databases, RepositoryLogicService repositoryLogicService, DocumentationStrategy strategy, IProgress progress, ICategorizedErrorHandler errorHandler)
		{
			return Task.Run(() =>
			{
				progress?.StartProgress(DocumenterSR.DatabaseLoading);
				if (progress != null)
					progress.MaxValue = databases.Length;
				for (int i = 0; i < databases.Length; i++)
				{
					repositoryLogicService.LoadDatabase(databases[i], strategy, errorHandler);
					if (progress != null)
						progress.CurrentValue = i + 1;
				}
				progress?.FinishProgress();
			});
		}

		public Task GenerateAsync(DocModel root, GenerationOptions options, IProgress progress)
		{
			return Task.Run(() =>
			{
				string fileName = GetFileName(root, options);
				DocumentGenerator generator = options.FileFormat == FileFormat.Markdown ? new MarkdownGenerator(fileName, options) : new DocumentGenerator(fileName, options);
				generator.Generate(root, progress);
			});
		}

		private static string GetFileName(DocModel root, GenerationOptions options)
		{
			string name = options.Output;
			if (string.IsNullOrEmpty(name))
				name = root.GetPropertyValue<GenerationModel>("CoverPage")?.Title;
			if (string.IsNullOrEmpty(name))
				name = DocumenterSR.DefaultDocumentName;
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			if (options.AppendTimestamp)
				name += DateTime.Now.ToString("_yyyyMMdd_HHmmss", System.Globalization.CultureInfo.InvariantCulture);
			if (options.FileFormat == FileFormat.Pdf && !name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
				name += ".pdf";
			return Path.Combine(string.IsNullOrEmpty(options.Path) ? Environment.CurrentDirectory : options.Path, name);
		}
	}
}

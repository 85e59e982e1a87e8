using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.SytaTor.Documenter.ConsoleMode;
using Devart.SytaTor.Documenter.Model;
using Devart.SytaTor.Documenter.SectionToInclude;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.Documenter.ViewModel
{
	/// <summary>
	/// What a Documenter document does: it reads its connections' servers (BuildAsync: the cover
	/// page and the document tree), describes the databases chosen (DescribeAsync: their objects'
	/// tree), generates the document as /document does, keeps its project (.ddoc), writes an
	/// object's description back and gives the parameters of its command line.
	/// </summary>
	public class DocumenterViewModel
	{
		private readonly IIocContainer container;
		private readonly DocumenterDocument document;
		private DescriberController describer;
		private DataConnectionCollection connections = new DataConnectionCollection(new IDataConnection[0], new GenerationOptions());
		private GenerationModel savedCoverPage;

		public DocumenterViewModel(IIocContainer container, DocumenterDocument document)
		{
			this.container = container;
			this.document = document;
		}

		public event EventHandler<EventArgs<Exception>> ErrorOccurred;

		public IDataConnection[] Connections => connections.Connections;

		public GenerationOptions Options => connections.GenerationOptions;

		public DocumentationStrategy Strategy { get; private set; } = new DocumentationStrategy();

		public DocModel Root { get; private set; }

		/// <summary>
		/// The cover page: the root's, else the project's (null in a new document not read yet).
		/// </summary>
		public GenerationModel CoverPage => Root?.GetPropertyValue<GenerationModel>("CoverPage") ?? savedCoverPage;

		public TreeViewModel DocumentTree { get; private set; }

		/// <summary>
		/// The databases checked in the document tree.
		/// </summary>
		public IDocModel[] Databases => Root == null ? new IDocModel[0] : container.Resolve<DocModelUtils>().GetDatabasesForDocumentation(Root, true).ToArray();

		public void SetConnections(IEnumerable<IDataConnection> dataConnections)
		{
			connections = new DataConnectionCollection(dataConnections, Options);
		}

		public async Task BuildAsync(IProgress progress, ICategorizedErrorHandler errorHandler)
		{
			if (Root != null)
			{
				UpdateStrategy();
			}
			GenerationModel coverPage = CoverPage;
			describer = new DescriberController(container, container.Resolve<ITextCache>());
			describer.ErrorOccurred += (sender, e) => ErrorOccurred?.Invoke(this, e);
			Root = await describer.BuildAsync(Connections.Select(c => new DescribeItem(c, progress)).ToArray(), Strategy, errorHandler);
			if (coverPage != null)
			{
				ProjectManager.ApplyGenerationModel(CoverPage, coverPage);
			}
			DocumentTree = container.Resolve<IDocumentTreeBuilder>().Build(Root, null);
		}

		/// <summary>
		/// Describes the checked databases not described yet.
		/// </summary>
		public Task DescribeAsync(IProgress progress, ICategorizedErrorHandler errorHandler)
		{
			return describer.DescribeAsync(Databases.Where(d => d.GetProperty("WasBuilt") == null).ToArray(), Strategy, progress, errorHandler);
		}

		/// <summary>
		/// The tree of a described database's objects.
		/// </summary>
		public TreeNodeViewModel BuildDatabaseTree(IDocModel database)
		{
			var node = new TreeNodeViewModel(database.DisplayName, true);
			container.Resolve<IDatabaseTreeBuilder>().Build(node, database);
			return node;
		}

		/// <summary>
		/// Describes the checked databases and writes the document; returns the error that stops it
		/// (DocumentVerifier) or null.
		/// </summary>
		public async Task<string> GenerateAsync(IProgress progress, ICategorizedErrorHandler errorHandler)
		{
			foreach (Type type in ServiceManager.Exports.Where(t => typeof(IDocumentVerifier).IsAssignableFrom(t)))
			{
				string error = ((IDocumentVerifier)Activator.CreateInstance(type, true)).Verify(this);
				if (error != null)
				{
					return error;
				}
			}
			await DescribeAsync(progress, errorHandler);
			await new DocumentationGenerator(container).GenerateAsync(Root, Options, progress);
			return null;
		}

		public void Save(string fileName)
		{
			UpdateStrategy();
			ProjectManager.SaveProjectFile(fileName, connections, CoverPage ?? new GenerationModel(), Strategy);
		}

		public void Open(string fileName)
		{
			Strategy = new DocumentationStrategy();
			ProjectManager.OpenProjectFile(fileName, container, true, System.IO.Path.GetFileName(fileName), Strategy, ref connections, ref savedCoverPage, null);
		}

		/// <summary>
		/// Writes the object's description to its server and shows it in the document.
		/// </summary>
		public void SaveDescription(IDocModel model, string description)
		{
			Guid connectionId = model.GetServer().GetPropertyValue<Guid>("ConnectionName");
			container.Resolve<IDescriptionSaveController>().Save(Connections.First(c => c.Id == connectionId), model, description);
			IProperty member = model.GetMember("Description");
			if (member != null)
			{
				member.Value = description;
			}
			else
			{
				model.AddMember(new IncludableProperty("Description", description, PresentationType.Text, DocumenterSR.PropertyNameDescription));
			}
		}

		/// <summary>
		/// The options of /document that generate this document.
		/// </summary>
		public DocumenterCommandLineParameters GetCommandLineParameters()
		{
			GenerationModel coverPage = CoverPage ?? new GenerationModel();
			return new DocumenterCommandLineParameters
			{
				ConnectionString = Connections.FirstOrDefault()?.ConnectionSupport.ConnectionString,
				ProjFile = document.FileName,
				Databases = string.Join(",", Databases.Select(d => d.Name)),
				DocumentFormat = Options.FileFormat,
				Author = coverPage.Author,
				Copyright = coverPage.Copyright,
				Created = coverPage.CreatedDateFormat,
				DocLogo = coverPage.TitleImage,
				DocTitle = coverPage.Title,
				DocDescription = coverPage.Description,
				Breadcrumbs = coverPage.EnableBreadcrumbs,
				Path = Options.Path,
				Output = Options.Output
			};
		}

		/// <summary>
		/// The strategy takes what the document includes now: every object's flag.
		/// </summary>
		private void UpdateStrategy()
		{
			var strategy = new DocumentationStrategy();
			AddToStrategy(strategy, CoverPage);
			AddToStrategy(strategy, Root.GetMemberValue<IDocModel>("Servers"));
			Strategy = strategy;
		}

		private static void AddToStrategy(DocumentationStrategy strategy, IDocModel model)
		{
			if (model == null)
			{
				return;
			}
			strategy.Add(UidHelper.CreateUid(model), model.Included);
			foreach (IDocModel item in SectionToIncludeUtils.Objects(model))
			{
				AddToStrategy(strategy, item);
			}
		}
	}
}

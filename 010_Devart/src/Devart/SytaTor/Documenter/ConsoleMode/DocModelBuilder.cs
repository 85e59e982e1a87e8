/*
 * Builds the documentation model for a console run and hands it to the generator. The caller first
 * supplies connections, either from a project file through BuildFromProjectFile or as one
 * connection through SetConnection. SetTargetDatabases then opens the connections, builds DocModel
 * through the repository service, marks the chosen databases included and loads each one. Generate
 * runs generation last and blocks until it ends. The connection set, DocModel and Strategy are
 * shared state filled in that order. GenerationOptions and GenerationModel read through them and
 * fail if used before their source exists.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.Model;
using Devart.SytaTor.Repository;
using Devart.Shell;
using Devart.Shell.Core.CommandLine;

namespace Devart.SytaTor.Documenter.ConsoleMode
{
    internal class DocModelBuilder
    {
        /// <summary>
        /// Null until SetConnection or BuildFromProjectFile fills it, and SetConnection refuses to
        /// replace an existing set.
        /// </summary>
        private DataConnectionCollection connections;
        /// <summary>
        /// Filled by ProjectManager.OpenProjectFile through a ref parameter. LoadModel copies it
        /// onto the model's cover page after building.
        /// </summary>
        private GenerationModel projectGenerationModel;
        private readonly RepositoryLogicService repositoryLogicService;

        private readonly IIocContainer container;
        private readonly IOutput output;
        private DocModel docModel;
        /// <summary>
        /// Given to the project loader and the repository service. It receives entries keyed by
        /// object UID as objects are included, and loses them as databases are excluded. LoadModel
        /// treats an empty strategy as nothing chosen.
        /// </summary>
        private DocumentationStrategy strategy = new DocumentationStrategy();

        public DocModelBuilder(IIocContainer container, IOutput output, RepositoryLogicService repositoryLogicService)
        {
            this.container = container;
            this.repositoryLogicService = repositoryLogicService;
            this.output = output;
        }

        /// <summary>
        /// Valid only after connections have been supplied; before that the getter dereferences a
        /// null collection.
        /// </summary>
        public IDataConnection[] Connections
        {
            get { return connections.Connections; }
        }

        public GenerationOptions GenerationOptions
        {
            get { return connections.GenerationOptions; }
        }

        public GenerationModel GenerationModel
        {
            // The model's "CoverPage" property. It is available only after LoadModel has set
            // DocModel.
            get { return DocModel.GetPropertyValue<GenerationModel>("CoverPage"); }
        }

        public DocumentationStrategy Strategy
        {
            get { return strategy; }
            private set { strategy = value; }
        }

        public DocModel DocModel
        {
            get { return docModel; }
            private set { docModel = value; }
        }

        /// <summary>
        /// A null connection is reported as InvalidArgumentValue. A second call, or a call after
        /// BuildFromProjectFile, throws InvalidOperationException. The options created here never
        /// open the document after generation.
        /// </summary>
        public void SetConnection(IDataConnection dataConnection)
        {
            if (dataConnection == null)
                throw new CommandLineException(ErrorCodes.InvalidArgumentValue, DbStringsRes.ConnectionNotFound);

            if (connections != null)
                throw new InvalidOperationException();

            connections = new DataConnectionCollection(new List<IDataConnection> { dataConnection }, new GenerationOptions { OpenAfterGeneration = false });
        }

        /// <summary>
        /// Any failure while opening the project file is reported as ProjectFileCorrupted with the
        /// original message. That includes a null connection set reaching the next line. A file
        /// that opens but lists no connections is reported as ServerConnectionFail.
        /// </summary>
        public void BuildFromProjectFile(string projFile, IDataConnection dataConnection)
        {
            try
            {
                ProjectManager.OpenProjectFile(projFile, container, false, Path.GetFileName(projFile), Strategy, ref connections, ref projectGenerationModel, dataConnection);

                // Console runs never open the generated document, whatever the project file says.
                connections.GenerationOptions.OpenAfterGeneration = false;
            }
            catch (Exception ex)
            {
                throw new CommandLineException(ErrorCodes.ProjectFileCorrupted, ex.Message, ex);
            }

            if (connections.Connections.Count() == 0)
                throw new CommandLineException(ErrorCodes.ServerConnectionFail, string.Format(DocumenterSR.ErrorConnectionNotSpecifiedCmd, projFile));
        }

        /// <summary>
        /// Blocks on the generation task. Its failures therefore surface wrapped in an
        /// AggregateException, which DoWorkInternal filters.
        /// </summary>
        public void Generate()
        {
            Task task = new DocumentationGenerator(container).GenerateAsync(DocModel, connections.GenerationOptions,
                new ConsoleProgress(DocumenterSR.GenerateCommandLineProgressTitle, output));

            task.Wait();
        }

        /// <summary>
        /// Opens each connection that is not yet open. A failure that CommandLineUtils maps to a
        /// command-line exception is rethrown as ServerConnectionFail. When the mapping yields null
        /// the filter is false and the original exception propagates unchanged.
        /// </summary>
        public void LoadModel(ICategorizedErrorHandler errorHandler)
        {
            foreach (IDataConnection connection in connections.Connections)
            {
                if (!connection.ConnectionSupport.IsOpen)
                {
                    try
                    {
                        connection.ConnectionSupport.Open();
                    }
                    catch (Exception exception) when (CommandLineUtils.GetCommandLineExceptionFor<DbException>(exception, ErrorCodes.ServerConnectionFail) is var commandLineException
                        && commandLineException != null)
                    {
                        throw commandLineException;
                    }
                }
            }
            // Builds the model synchronously by blocking on the task result, with one loader per
            // connection.
            DocModel = repositoryLogicService.BuildDocModelAsync(CreateRepositoryLoaders(connections.Connections, output), Strategy, errorHandler).Result;

            if (projectGenerationModel != null)
            {
                ProjectManager.ApplyGenerationModel(GenerationModel, projectGenerationModel);
            }

            // With nothing chosen, the cover page alone is included. The strategy gets the key
            // "Root[Project].CoverPage[CoverPage]" built from the three parts.
            if (!Strategy.Any())
            {
                GenerationModel.Included = true;
                Strategy.Add(string.Format("{0}.{1}[{2}]", "Root[Project]", "CoverPage", "CoverPage"), true);
            }
        }

        /// <summary>
        /// An empty database string selects the default set. The exact, case-sensitive word
        /// "ALLDATABASES" selects every database, and anything else is split on commas. For example
        /// "Sales,HR" yields the names Sales and HR, matched case-insensitively. Names are not
        /// trimmed, so " HR" does not match "HR". The model is loaded before selection because
        /// selection walks DocModel.
        /// </summary>
        public IEnumerable<IDocModel> SetTargetDatabases(string databases, ErrorAction errorAction)
        {
            ICategorizedErrorHandler errorHandler = CreateErrorHandler(output, errorAction);

            LoadModel(errorHandler);

            DocModelUtils docModelUtils = container.Resolve<DocModelUtils>();

            IEnumerable<IDocModel> databasesToDocument;

            if (!string.IsNullOrEmpty(databases))
            {
                if (!string.Equals(databases, "ALLDATABASES", StringComparison.Ordinal))
                {
                    IEnumerable<DocModel> databasesCandidates = SelectDatabases(DocModel, Strategy, databases.Split(','));
                    databasesToDocument = databasesCandidates;
                }
                else
                {
                    databasesToDocument = docModelUtils.GetDatabasesForDocumentation(DocModel, false);
                }
            }
            else
            {
                databasesToDocument = docModelUtils.GetDatabasesForDocumentation(DocModel, true);
            }

            DocumentationGenerator generator = new DocumentationGenerator(container);

            // Each database loads on its own. A load cancelled by the error handler arrives as a
            // RepositoryException wrapping OperationCanceledException and is swallowed, so the
            // loop moves on to the next database.
            foreach (DocModel databaseApproach in databasesToDocument)
            {
                try
                {
                    generator.LoadDatabasesAsync(new[] { databaseApproach }, repositoryLogicService, Strategy,
                        new ConsoleProgress(docModelUtils.DatabaseLoading + databaseApproach.Name, output), errorHandler).GetAwaiter().GetResult();
                }
                catch (RepositoryException exception) when (exception.InnerException is OperationCanceledException)
                { }
            }

            return databasesToDocument;
        }

        /// <summary>
        /// Includes every server and records its UID in the strategy. It then looks for databases
        /// either directly in a server that is a collection, or in any member collection of a
        /// server that is not. A matching database is included, recorded and returned. A database
        /// that does not match but was included is excluded, and its UID is removed.
        /// </summary>
        private static DocModel[] SelectDatabases(DocModel rootModel, DocumentationStrategy skippedObjects, string[] databases)
        {
            HashSet<string> databasesSet = new HashSet<string>(databases, StringComparer.InvariantCultureIgnoreCase);
            IEnumerable<IDocModel> servers = rootModel.GetMemberValue<IEnumerable<IDocModel>>("Servers");
            List<DocModel> resultDocModels = new List<DocModel>(5);
            foreach (IDocModel databasesModel in servers)
            {
                ((IIncludable)databasesModel).Included = true;
                skippedObjects.Add(UidHelper.CreateUid(databasesModel), true);
                DocModelCollection databaseModel = databasesModel as DocModelCollection;
                if (databaseModel != null)
                {
                    foreach (DocModel databaseDocModel in databaseModel)
                    {
                        // An empty name set would select every database under the server.
                        if (databasesSet.Count == 0 || databasesSet.Contains(databaseDocModel.Name))
                        {
                            databaseDocModel.Included = true;
                            skippedObjects.Add(UidHelper.CreateUid(databaseDocModel), true);
                            resultDocModels.Add(databaseDocModel);
                        }
                        else if(databaseDocModel.Included)
                        {
                            databaseDocModel.Included = false;
                            skippedObjects.Remove(UidHelper.CreateUid(databaseDocModel));
                        }
                    }
                     // A server that is itself a database collection needs no member search, so
                     // the loop moves on to the next server.
                     continue;
                }
                foreach (IProperty databasesModelProperty in databasesModel.Members)
                {
                    databaseModel = databasesModelProperty.Value as DocModelCollection;
                    if (databaseModel != null)
                    {
                        foreach (DocModel databaseDocModel in databaseModel)
                        {
                            if (databasesSet.Count == 0 || databasesSet.Contains(databaseDocModel.Name))
                            {
                                databaseDocModel.Included = true;
                                skippedObjects.Add(UidHelper.CreateUid(databaseDocModel), true);
                                resultDocModels.Add(databaseDocModel);
                            }
                            else if (databaseDocModel.Included)
                            {
                                databaseDocModel.Included = false;
                                skippedObjects.Remove(UidHelper.CreateUid(databaseDocModel));
                            }
                        }
                    }
                }
            }
            return resultDocModels.ToArray();
        }

        /// <summary>
        /// One loader per connection, each with its own progress line titled with the connection
        /// name.
        /// </summary>
        private RepositoryLoader[] CreateRepositoryLoaders(IDataConnection[] connections, IOutput output)
        {
            RepositoryLoader[] items = new RepositoryLoader[connections.Length];

            for (int i = 0; i < connections.Length; i++)
            {
                items[i] = new RepositoryLoader(connections[i],
                    new ConsoleProgress(DocumenterSR.ServerCommandLineProgressTitle + connections[i].Name, output));
            }

            return items;
        }

        /// <summary>
        /// Ignore and Skip map to the handler's Ignore mode, and Stop maps to Break. Any other
        /// error action is a usage error.
        /// </summary>
        private ICategorizedErrorHandler CreateErrorHandler(IOutput output, ErrorAction errorAction)
        {
            IRepositoryErrorHandler errorHandler = container.Resolve<IRepositoryErrorHandler>(output);

            switch (errorAction)
            {
                case ErrorAction.Ignore:
                case ErrorAction.Skip:
                    errorHandler.ErrorHandlingMode = ErrorHandlingMode.Ignore;
                    break;

                case ErrorAction.Stop:
                    errorHandler.ErrorHandlingMode = ErrorHandlingMode.Break;
                    break;

                default:
                    throw new CommandLineUsageException(string.Format(DocumenterSR.ErrorModeNotSupported, errorAction));
            }

            return errorHandler;
        }


    }
}

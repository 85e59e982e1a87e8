/*
 * Runs the server reads on a pool thread and then builds the documentation tree from the server
 * models. The loaders map is shared state: BuildDocModelAsync fills it, and LoadDatabase reads it
 * later through the database's server object. So a server must come from BuildDocModelAsync on
 * this instance before any of its databases is loaded. Cancellation passes through both paths
 * unreported. Any other failure goes to OnError first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.Model;
using Devart.SytaTor.Readers;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// Makes the documentation model of servers: BuildDocModelAsync reads each loader's server and
    /// builds the root ("Root", a Project: the CoverPage property and the Servers section);
    /// LoadDatabase reads a database's objects and builds its documentation objects in place of
    /// the empty one, with their dependencies. The provider's builders are its DocModelDirector;
    /// a database that fails is reported (OnError) and goes to the error handler.
    /// </summary>
    public class RepositoryLogicService
    {
        /// <summary>
        /// Each server documentation object is keyed to the loader that read it, so a later
        /// LoadDatabase can read more from the same connection.
        /// </summary>
        private readonly Dictionary<IDocModel, RepositoryLoader> loaders = new Dictionary<IDocModel, RepositoryLoader>();

        public RepositoryLogicService(IIocContainer container, ITextCache textCache)
        {
            Container = container;
            TextCache = textCache;
        }

        public event EventHandler<EventArgs<Exception>> OnError;

        public IIocContainer Container { get; }

        public ITextCache TextCache { get; }

        public Task<DocModel> BuildDocModelAsync(RepositoryLoader[] repositoryLoaders, DocumentationStrategy strategy, ICategorizedErrorHandler errorHandler)
        {
            return Task.Run(() =>
            {
                var serverModels = new List<IDbObjectModel>();
                foreach (RepositoryLoader loader in repositoryLoaders)
                {
                    // The loader writes its long texts into the service's cache, the same one the
                    // director is resolved with below.
                    loader.TextCache = TextCache;
                    try
                    {
                        serverModels.Add(loader.LoadServer(errorHandler));
                    }
                    catch (Exception e) when (!(e is OperationCanceledException))
                    {
                        // A server that fails is reported and then rethrown, so one bad loader
                        // ends the whole build.
                        Report(e);
                        throw;
                    }
                }
                DocModel root = Container.Resolve<DocModelDirector>(TextCache).Build(serverModels);
                var coverPage = root.GetPropertyValue<DocModel>("CoverPage");
                // IsIncluded gives null when the strategy has no say, and then the current
                // Included value is kept.
                coverPage.Included = strategy.IsIncluded(UidHelper.CreateUid(coverPage)) ?? coverPage.Included;
                // Servers are paired with loaders by position: the n-th server object gets
                // repositoryLoaders[n]. This relies on the Servers section keeping the order of
                // serverModels.
                int index = 0;
                foreach (IDocModel server in root.GetMemberValue<IEnumerable<IDocModel>>("Servers"))
                {
                    ApplyStrategy(server, strategy);
                    loaders[server] = repositoryLoaders[index++];
                }
                return root;
            });
        }

        /// <summary>
        /// Reads the database's objects and builds their documentation objects into the database's
        /// (each included unless the strategy leaves it out). Another object (a user named as a
        /// schema) is only included.
        /// </summary>
        public void LoadDatabase(DocModel database, DocumentationStrategy strategy, ICategorizedErrorHandler errorHandler)
        {
            // This is set before the type check, so an object that is not a database is still
            // included before the early return.
            database.Included = true;
            if (database.ObjectType != "Database")
                return;
            IDocModel server = database.GetServer();
            // The dictionary indexer throws KeyNotFoundException for a server that was not built
            // by this instance.
            RepositoryLoader loader = loaders[server];
            try
            {
                // For a database that was read before, the loader returns its model without
                // running the readers again, but the documentation objects are still rebuilt.
                IDbObjectModel model = loader.LoadDatabase(database.Name, errorHandler);
                IDataConnectionSupport connection = loader.Connection.ConnectionSupport;
                DocModelDirector director = Container.Resolve<DocModelDirector>(TextCache);
                var built = (DocModel)director.Build(model, database.Owner, new BuilderContext(Container, connection));
                built.CopyTo(database);
                // Dependencies are built only when a builder is registered in the container.
                if (Container.IsRegistered<IDependenciesBuilder>())
                    Container.Resolve<IDependenciesBuilder>().Build(model, database, database.Name, connection);
                database.Included = true;
                IncludeAll(database, strategy);
            }
            catch (OperationCanceledException canceled)
            {
                // A cancellation raised while reading, such as an error handler in Break mode,
                // leaves here as a RepositoryException.
                throw new RepositoryException(canceled.Message, canceled);
            }
            catch (Exception e) when (!(e is OperationCanceledException))
            {
                Report(e);
                // The database's name goes with the error, so a RepositoryErrorHandler message
                // reads as "name: message".
                var failure = new ReadServerModelsException(e.Message, e, database.Name);
                try
                {
                    // When the handler returns true, the error is absorbed and the database keeps
                    // whatever it had. A null handler, or a false result, falls through to the
                    // throw below.
                    if (errorHandler != null && errorHandler.ProcessException(failure, ErrorCategory.Error))
                        return;
                }
                catch (OperationCanceledException canceled)
                {
                    // A handler in Break mode throws OperationCanceledException, and that is
                    // wrapped here as well.
                    throw new RepositoryException(failure.Message, canceled);
                }
                throw new RepositoryException(failure.Message, failure);
            }
        }

        private void Report(Exception e)
        {
            OnError?.Invoke(this, new EventArgs<Exception>(e));
        }

        /// <summary>
        /// Walks every member collection recursively. Unlike IncludeAll, a null from the strategy
        /// leaves Included as it was.
        /// </summary>
        private static void ApplyStrategy(IDocModel model, DocumentationStrategy strategy)
        {
            model.Included = strategy.IsIncluded(UidHelper.CreateUid(model)) ?? model.Included;
            foreach (IProperty member in model.Members)
            {
                if (member.Value is IEnumerable<IDocModel> items)
                {
                    foreach (IDocModel item in items)
                        ApplyStrategy(item, strategy);
                }
            }
        }

        /// <summary>
        /// The objects and sections under the model are included, but those the strategy leaves
        /// out.
        /// </summary>
        private static void IncludeAll(IDocModel model, DocumentationStrategy strategy)
        {
            foreach (IIncludable includable in model.Members.Concat(model.Properties).OfType<IIncludable>())
                includable.Included = strategy.IsIncluded(UidHelper.CreateUid(model) + "." + ((IProperty)includable).Name) ?? true;
            foreach (IProperty member in model.Members)
            {
                if (member.Value is IEnumerable<IDocModel> items)
                {
                    foreach (IDocModel item in items)
                    {
                        item.Included = strategy.IsIncluded(UidHelper.CreateUid(item)) ?? true;
                        IncludeAll(item, strategy);
                    }
                }
            }
        }
    }
}

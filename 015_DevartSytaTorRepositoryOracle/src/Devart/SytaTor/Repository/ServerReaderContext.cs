/*
 * Holds the lookup readers and the read models of one parent during a schema read, and runs those
 * readers in order against the connection. A database's context is built with its server's
 * context, through which it also searches the server's models and root models. Each reader runs
 * its query while the connection is locked and is handed every row. Models the readers add are
 * linked to an owner by matching UID to ParentUID. A failing reader can be skipped through the
 * error handler, and then the readers under it are skipped too.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Data;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// The readers of one parent (the server, or a database of it) and the models they read; a
    /// database's context sees its server's models and root models too.
    /// </summary>
    internal class ServerReaderContext : IServerReaderContext
    {
        private readonly IDataConnectionSupport connection;
        /// <summary>
        /// Null for the server's own context; otherwise the server's context, whose models and root
        /// models are searched as well.
        /// </summary>
        private readonly ServerReaderContext serverContext;
        private readonly List<LookupReaderBase> readers = new List<LookupReaderBase>();
        private readonly List<IDbObjectModel> models = new List<IDbObjectModel>();
        private readonly List<IDbObjectModel> rootModels = new List<IDbObjectModel>();

        public ServerReaderContext(IServerReaderProvider provider, IDataConnectionSupport connection, IDbObjectModel parent, ServerReaderContext serverContext, ITextCache textCache)
        {
            Provider = provider;
            TextCache = textCache;
            this.connection = connection;
            this.serverContext = serverContext;
            Parent = parent;
            // Both services come from the container of the connection's provider.
            NameConverter = ServiceManager.GetContainer(connection.Provider).Resolve<ISchemaObjectNameConverter>();
            TypeHelper = ServiceManager.GetContainer(connection.Provider).Resolve<IDataTypeHelper>();
        }

        public IServerReaderProvider Provider { get; }

        public IDbObjectModel Parent { get; }

        public IServerInformation ServerInfo => connection.ServerInformation;

        public ISchemaObjectNameConverter NameConverter { get; }

        public IDataTypeHelper TypeHelper { get; }

        public ITextCache TextCache { get; }

        public void AddReader(LookupReaderBase reader)
        {
            // Each added reader gets this context as its Context.
            reader.Context = this;
            readers.Add(reader);
        }

        public IDbObjectModel GetRootModel(DbObjectType type)
        {
            // The last root model set for the type wins; the server's context is asked only when
            // this one has none.
            return rootModels.LastOrDefault(m => m.Type == type) ?? serverContext?.GetRootModel(type);
        }

        public void SetRootModel(IDbObjectModel model)
        {
            rootModels.Add(model);
        }

        public IDescribeModelCollection GetCollection(IServerReader reader, DbObjectType type)
        {
            // The server's models come before this context's own; null, not an empty collection,
            // means none matched.
            List<IDbObjectModel> found = (serverContext?.models ?? Enumerable.Empty<IDbObjectModel>()).Concat(models).Where(m => type.Contains(m.Type)).ToList();
            return found.Count == 0 ? null : new ModelCollection(found);
        }

        public void AddModel(IDbObjectModel model, DbObjectType ownerType)
        {
            models.Add(model);
            // With no owner type, a root model of this or the server's context can be the owner;
            // otherwise any model, the server's or this context's, whose type ownerType contains.
            IEnumerable<IDbObjectModel> owners = ownerType == null
                ? rootModels.Concat(serverContext?.rootModels ?? Enumerable.Empty<IDbObjectModel>())
                : (serverContext?.models ?? Enumerable.Empty<IDbObjectModel>()).Concat(models).Where(m => ownerType.Contains(m.Type));
            // Only the first candidate whose UID equals the model's ParentUID gets it as a member,
            // never the model itself; with no such owner the model is kept only in models.
            owners.FirstOrDefault(m => m != model && m.UID == model.ParentUID)?.Members.Add(model);
        }

        /// <summary>
        /// Fills and runs the parent's readers with the key (the schema read).
        /// </summary>
        public void Run(string key, ICategorizedErrorHandler errorHandler, IProgress progress)
        {
            // The provider prepares and fills the reader list before it is counted, so MaxValue
            // matches the readers that will run.
            Provider.PrepareReaders(connection, this);
            Provider.FillReaders(this);
            var skipped = new HashSet<string>();
            progress?.StartProgress(Parent.Name ?? ServerInfo.ServerVersion);
            if (progress != null)
            {
                progress.MaxValue = readers.Count;
            }
            for (int i = 0; i < readers.Count; i++)
            {
                LookupReaderBase reader = readers[i];
                progress?.CancellationToken.ThrowIfCancellationRequested();
                // A reader whose parent reader failed or was skipped is skipped, and its own name
                // is added, so skipping passes down a chain: if A fails, B under A and C under B
                // are skipped, as long as each comes later in the list.
                if (reader.ParentName != null && skipped.Contains(reader.ParentName))
                {
                    skipped.Add(reader.Name);
                    continue;
                }
                try
                {
                    Fetch(reader, key);
                }
                catch (Exception e) when (!(e is OperationCanceledException))
                {
                    // Without a handler, or when the handler does not accept the error, the
                    // original exception is rethrown and the run stops; an accepted failure marks
                    // the reader skipped and the loop goes on.
                    if (errorHandler == null || !errorHandler.ProcessException(new RepositoryException(string.Format(RepositorySR.ReaderFailed, reader.Name, e.Message), e), ErrorCategory.Error))
                    {
                        throw;
                    }
                    skipped.Add(reader.Name);
                }
                if (progress != null)
                {
                    progress.CurrentValue = i + 1;
                }
            }
            progress?.FinishProgress();
        }

        private void Fetch(LookupReaderBase reader, string key)
        {
            reader.BeforeFetch();
            // The connection stays locked only for the query and its reading, and is unlocked in
            // finally even when reading throws.
            IDbConnectionExtension locked = connection.LockConnection(new LockConnectionContext().SetDatabase(connection));
            try
            {
                using (IDbCommandExtension command = connection.CreateCommand(reader.GetQuery(key)))
                {
                    command.Connection = locked;
                    using (IDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            reader.Read(dataReader);
                        }
                    }
                }
            }
            finally
            {
                connection.UnlockConnection(locked);
            }
            // AfterFetch runs only when the fetch succeeded; an exception above skips it.
            reader.AfterFetch();
        }

        private class ModelCollection : List<IDbObjectModel>, IDescribeModelCollection
        {
            public ModelCollection(IEnumerable<IDbObjectModel> models)
                : base(models)
            {
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// Reads a connection's server with its provider's readers (IServerReaderProvider
    /// "DocumenterReaderProvider"): LoadServer the server model with its schemas, users, roles and
    /// profiles; LoadDatabase a schema's objects, as members of the schema's model. The readers of
    /// a context run in the order added, each query with the schema as its key; a reader that fails
    /// goes to the error handler (true: it and the readers under it are skipped), its children
    /// follow it. A database is read once.
    /// </summary>
    public class RepositoryLoader
    {
        public RepositoryLoader(IDataConnection connection, IProgress progress)
        {
            Connection = connection;
            Progress = progress;
        }

        public IDataConnection Connection { get; }

        public IProgress Progress { get; set; }

        public IDbObjectModel ServerModel { get; private set; }

        /// <summary>
        /// Where the models' long texts (source, queries) go.
        /// </summary>
        public ITextCache TextCache { get; set; } = new TextCache();

        private ServerReaderContext serverContext;
        private readonly HashSet<IDbObjectModel> loaded = new HashSet<IDbObjectModel>();

        public IDbObjectModel LoadServer(ICategorizedErrorHandler errorHandler)
        {
            IDataConnectionSupport connection = Connection.ConnectionSupport;
            if (!connection.IsOpen)
            {
                connection.Open();
            }
            IServerReaderProvider provider = ServiceManager.GetContainer(connection.Provider).Resolve<IServerReaderProvider>("DocumenterReaderProvider");
            ServerModel = provider.GetServerModel(new ConnectionLocation(connection));
            serverContext = new ServerReaderContext(provider, connection, ServerModel, null, TextCache);
            serverContext.SetRootModel(ServerModel);
            serverContext.Run(connection.Database, errorHandler, Progress);
            return ServerModel;
        }

        /// <summary>
        /// The schema's model (read by LoadServer, which runs first if it hasn't) with its objects.
        /// </summary>
        public IDbObjectModel LoadDatabase(string name, ICategorizedErrorHandler errorHandler)
        {
            if (serverContext == null)
            {
                LoadServer(errorHandler);
            }
            IDbObjectModel database = ServerModel.Members.FirstOrDefault(m => m.Type == DbObjectType.Database && m.Name == name)
                ?? throw new ArgumentException(string.Format(RepositorySR.DatabaseNotFound, name), nameof(name));
            if (!loaded.Add(database))
            {
                return database;
            }
            var context = new ServerReaderContext(serverContext.Provider, Connection.ConnectionSupport, database, serverContext, TextCache);
            context.SetRootModel(database);
            context.Run(name, errorHandler, Progress);
            return database;
        }

        private class ConnectionLocation : ILocation
        {
            private readonly IDataConnectionSupport connection;

            public ConnectionLocation(IDataConnectionSupport connection)
            {
                this.connection = connection;
            }

            public IDataConnectionSupport FindConnectionSupport() => connection;
        }
    }
}

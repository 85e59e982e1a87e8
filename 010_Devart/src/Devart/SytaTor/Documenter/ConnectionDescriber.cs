using System;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.Documenter
{
    /// <summary>
    /// The describer of one connection, as DescriberController calls it: LoadServerAsync reads the
    /// server's model (its schemas, users, roles and profiles), LoadDatabaseAsync a database's model
    /// with its objects, GetConnectionSupport is the connection. It reads through a RepositoryLoader
    /// over the connection, its texts going to the container's text cache.
    /// </summary>
    internal sealed class ConnectionDescriber : IDisposable
    {
        private readonly IDataConnectionSupport connectionSupport;

        private RepositoryLoader loader;

        public ConnectionDescriber(IIocContainer container, IDataConnectionSupport connectionSupport)
        {
            this.connectionSupport = connectionSupport;
            loader = new RepositoryLoader(connectionSupport.DataConnection, null) { TextCache = container.Resolve<ITextCache>() };
        }

        public Task<IDbObjectModel> LoadServerAsync(IProgress progress, ICategorizedErrorHandler errorHandler)
        {
            return Task.Run(() => Read(progress, DocumenterSR.ServerCommandLineProgressTitle + connectionSupport.DataConnection.Name, () => loader.LoadServer(errorHandler)), progress.CancellationToken);
        }

        public Task<IDbObjectModel> LoadDatabaseAsync(IDocModel database, IProgress progress, ICategorizedErrorHandler errorHandler)
        {
            return Task.Run(() => Read(progress, DocumenterSR.DatabaseLoading + database.Name, () => loader.LoadDatabase(database.Name, errorHandler)), progress.CancellationToken);
        }

        public IDataConnectionSupport GetConnectionSupport()
        {
            return connectionSupport;
        }

        public void Dispose()
        {
            loader = null;
        }

        private IDbObjectModel Read(IProgress progress, string message, Func<IDbObjectModel> read)
        {
            loader.Progress = progress;
            progress.StartProgress(message);
            try
            {
                return read();
            }
            finally
            {
                progress.FinishProgress();
            }
        }
    }
}

using System;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.Documenter
{
    /// <summary>
    /// The describer of one connection, as DescriberController calls it: nf1t reads the server's
    /// model (its schemas, users, roles and profiles), af1u a database's model with its objects,
    /// Mf16 is the connection. It reads through a RepositoryLoader over the connection, its texts
    /// going to the container's text cache.
    /// </summary>
    internal sealed class Kf1y : IDisposable
    {
        private readonly IDataConnectionSupport connectionSupport;

        private RepositoryLoader loader;

        public Kf1y(IIocContainer container, IDataConnectionSupport connectionSupport)
        {
            this.connectionSupport = connectionSupport;
            loader = new RepositoryLoader(connectionSupport.DataConnection, null) { TextCache = container.Resolve<ITextCache>() };
        }

        public Task<IDbObjectModel> nf1t(IProgress progress, ICategorizedErrorHandler errorHandler)
        {
            return Task.Run(() => Read(progress, DocumenterSR.ServerCommandLineProgressTitle + connectionSupport.DataConnection.Name, () => loader.LoadServer(errorHandler)), progress.CancellationToken);
        }

        public Task<IDbObjectModel> af1u(IDocModel database, IProgress progress, ICategorizedErrorHandler errorHandler)
        {
            return Task.Run(() => Read(progress, DocumenterSR.DatabaseLoading + database.Name, () => loader.LoadDatabase(database.Name, errorHandler)), progress.CancellationToken);
        }

        public IDataConnectionSupport Mf16()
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

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// A provider's readers of a server: its model, and the readers of a context's parent (the
    /// server, or a database of it).
    /// </summary>
    public interface IServerReaderProvider
    {
        void PrepareReaders(IDataConnectionSupport connection, IServerReaderContext context);

        IDbObjectModel GetServerModel(ILocation location);

        void FillReaders(IServerReaderContext context);
    }
}

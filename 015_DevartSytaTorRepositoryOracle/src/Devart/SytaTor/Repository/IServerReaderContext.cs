namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// What the readers of one parent (the server, or a database) share: the parent, the server,
    /// the name converter and the type helper, the root models (the server, the database read),
    /// the readers added and the models they read, by type.
    /// </summary>
    public interface IServerReaderContext
    {
        IDbObjectModel Parent { get; }

        IServerInformation ServerInfo { get; }

        ISchemaObjectNameConverter NameConverter { get; }

        IDataTypeHelper TypeHelper { get; }

        ITextCache TextCache { get; }

        void AddReader(LookupReaderBase reader);

        IDbObjectModel GetRootModel(DbObjectType type);

        void SetRootModel(IDbObjectModel model);

        /// <summary>
        /// The models of the types read so far in this context (and its server's), in the order
        /// they were read; null when none of the types was read.
        /// </summary>
        IDescribeModelCollection GetCollection(IServerReader reader, DbObjectType type);

        /// <summary>
        /// Adds a model read, and puts it among the members of its owner: the model of the owner
        /// type whose UID is its ParentUID, or without one, the root model (server, database) that is.
        /// </summary>
        void AddModel(IDbObjectModel model, DbObjectType ownerType);
    }
}

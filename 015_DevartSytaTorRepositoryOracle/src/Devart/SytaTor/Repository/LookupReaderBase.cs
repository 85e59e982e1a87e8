using System;
using System.Data;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// The base of the catalog readers: its Name (the query's) and its parent's, the context it
    /// reads in, and the helpers that make the models of the rows and put them in the context.
    /// </summary>
    public abstract class LookupReaderBase : IServerReader
    {
        protected LookupReaderBase(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string ParentName { get; private set; }

        public IServerReaderContext Context { get; set; }

        public void SetParent(string parentName)
        {
            ParentName = parentName;
        }

        public abstract string GetQuery(string keyParameters);

        public abstract void Read(IDataReader reader);

        public virtual void BeforeFetch()
        {
        }

        public virtual void AfterFetch()
        {
        }

        /// <summary>
        /// Where the models are read from: the server model's location.
        /// </summary>
        public ILocation GetLocation() => Context.GetRootModel(DbObjectType.Server).Location;

        public ILocation GetParentModel() => GetLocation();

        public ILocation GetRootModel() => GetLocation();

        public ILocation GetModelContext() => GetLocation();

        public ILocation GetServerContext() => GetLocation();

        /// <summary>
        /// Where the models' long texts are kept.
        /// </summary>
        public ITextCache Cache => Context.TextCache;

        public IServerInformation GetServerInfo() => Context.ServerInfo;

        public IPropertyProvider GetServerConfig() => Context.ServerInfo;

        public IServerInformation ServerVersion() => Context.ServerInfo;

        public ILocation DefaultDatabaseName() => GetLocation();

        public void AddModel(IDbObjectModel model, DbObjectType ownerType = null) => AddModelToRepository(model, ownerType);

        public void Register(IDbObjectModel model, DbObjectType ownerType) => AddModelToRepository(model, ownerType);

        public void SetBuildModel(IDbObjectModel model) => AddModelToRepository(model, null);

        public void AddObject(IDbObjectModel model, DbObjectType ownerType) => AddModelToRepository(model, ownerType);

        /// <summary>
        /// Puts the model among the context's models and the members of its owner (of the owner
        /// type, else the root model it names by its ParentUID).
        /// </summary>
        public void AddModelToRepository(IDbObjectModel model, DbObjectType ownerType) => Context.AddModel(model, ownerType);

        public IDbObjectReference CreateObjectReference(string name, DbObjectType type, DbObjectReferenceType referenceType = DbObjectReferenceType.Instance)
        {
            return new DbObjectReference { Name = name, ObjectType = type, ReferenceType = referenceType, Location = GetLocation() };
        }

        public IDbObjectReference CreateDbObjectReference(string name, DbObjectType type, DbObjectReferenceType referenceType) => CreateObjectReference(name, type, referenceType);

        public IDbObjectReference AddReference(string name, DbObjectType type, DbObjectReferenceType referenceType) => CreateObjectReference(name, type, referenceType);

        public IDbObjectReference MakeObjectReference(string name, DbObjectType type) => CreateObjectReference(name, type);

        public IDbObjectReference CreateReference(string name, DbObjectType type, DbObjectReferenceType referenceType) => CreateObjectReference(name, type, referenceType);

        /// <summary>
        /// A reference from the model to the named object, added to the model's references.
        /// </summary>
        public IDbObjectReference AddObjectReference(IDbObjectModel model, string name, DbObjectType type, DbObjectReferenceType referenceType)
        {
            IDbObjectReference reference = CreateObjectReference(name, type, referenceType);
            model.AddReference(reference);
            return reference;
        }

        public IDbObjectReference AddReference(IDbObjectModel model, string name, DbObjectType type, DbObjectReferenceType referenceType) => AddObjectReference(model, name, type, referenceType);

        public IDbObjectReference AddReferenceDependency(IDbObjectModel model, string name, DbObjectType type, DbObjectReferenceType referenceType) => AddObjectReference(model, name, type, referenceType);

        public IDbObjectReference AddPrincipalReference(IDbObjectModel model, string name, DbObjectType type, DbObjectReferenceType referenceType) => AddObjectReference(model, name, type, referenceType);

        public static IDbObjectModel FindModelByUid(IDescribeModelCollection models, string uid, ref int position)
        {
            return ReaderExtensions.Find(models, m => string.Equals(m.UID, uid, StringComparison.Ordinal), ref position);
        }

        public static IDbObjectModel FindModelByUidInSchema(IDescribeModelCollection models, string uid, string schema, ref int position)
        {
            return ReaderExtensions.Find(models, m => string.Equals(m.UID, uid, StringComparison.Ordinal) && string.Equals(ReaderExtensions.GetOwnerName(m), schema, StringComparison.Ordinal), ref position);
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
    /// <summary>
    /// The base of the models. A model's references are kept in one list; a property that holds
    /// one of them (a trigger's Target, …) replaces its entry there.
    /// </summary>
    public abstract class DbObjectModel : IDbObjectModel
    {
        private readonly List<IDbObjectReference> references = new List<IDbObjectReference>();
        private readonly List<IDbObjectModel> dependencies = new List<IDbObjectModel>();
        private readonly List<IAlterObjectModel> alters = new List<IAlterObjectModel>();

        protected DbObjectModel(ObjectModelName name, ILocation location, DbObjectType type)
        {
            Type = type;
            Location = location;
            Members = new DbObjectModelCollection(this);
            Parent = new DbObjectReference();
            if (name != null)
            {
                Name = name.Name;
                UID = name.UID;
                ParentUID = name.ParentUID;
                RootUID = name.RootUID;
            }
        }

        public string Name { get; set; }

        public DbObjectType Type { get; }

        public ILocation Location { get; }

        public string UID { get; set; }

        public string ParentUID { get; set; }

        public string RootUID { get; set; }

        public IDbObjectReference Parent { get; set; }

        public DbObjectModelCollection Members { get; }

        public IEnumerable<IDbObjectReference> References
        {
            get
            {
                return references;
            }
        }

        /// <summary>
        /// The objects that depend on this one, such as the triggers on a table.
        /// </summary>
        public IEnumerable<IDbObjectModel> Dependencies
        {
            get
            {
                return dependencies;
            }
        }

        public IEnumerable<IAlterObjectModel> Alters
        {
            get
            {
                return alters;
            }
        }

        public IDbObjectReference GetReference(DbObjectReferenceType referenceType)
        {
            return references.FirstOrDefault(r => r.ReferenceType == referenceType);
        }

        public void AddReference(IDbObjectReference reference)
        {
            references.Add(reference);
        }

        public void AddDependency(IDbObjectModel model)
        {
            dependencies.Add(model);
        }

        public void AddAlter(IAlterObjectModel alterModel)
        {
            alters.Add(alterModel);
        }

        /// <summary>
        /// Puts the value in the field and in the references, in place of the field's old one.
        /// </summary>
        protected void SetReference(ref IDbObjectReference field, IDbObjectReference value)
        {
            references.Remove(field);
            field = value;
            if (value != null)
            {
                references.Add(value);
            }
        }
    }
}

using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Repository.Interfaces;

namespace Devart.SytaTor.Repository.Describe
{
    /// <summary>
    /// Binds a model's parent, then each of its references, then runs AfterResolve; derived
    /// resolvers take over the references and steps of their own types.
    /// </summary>
    public abstract class ModelResolver : IModelResolver
    {
        protected ModelResolver(IIocContainer container)
        {
            Container = container;
        }

        protected IIocContainer Container { get; }

        public virtual DbObjectType ModelType
        {
            get
            {
                return DbObjectType.Unknown;
            }
        }

        public bool Resolve(IBindingContext context, BinderModelInfo modelInfo)
        {
            IDbObjectModel model = modelInfo.Model;
            IDbObjectModel parent = GetParent(context, modelInfo);
            if (parent != null && !parent.Members.Contains(model))
            {
                parent.Members.Add(model);
            }

            // A parent reference that names nothing is a root's: nothing to bind.
            bool resolved = parent != null || (model.Parent.Name == null && model.Parent.ObjectType == DbObjectType.Unknown);
            foreach (IDbObjectReference reference in model.References.ToList())
            {
                resolved &= ResolveReference(context, modelInfo, reference);
            }
            resolved &= AfterResolve(context, modelInfo);

            modelInfo.Status = (modelInfo.Status & BindStatus.ModelResolving) | (resolved ? BindStatus.Resolved : BindStatus.Unresolved);
            return resolved;
        }

        protected virtual IDbObjectModel GetParent(IBindingContext context, BinderModelInfo modelInfo)
        {
            IDbObjectReference parent = modelInfo.Model.Parent;
            if (parent.Object == null)
            {
                parent.Object = context.Resolve(parent);
            }
            return parent.Object;
        }

        /// <summary>
        /// Binds the reference through the context; a name without a parent is looked up among
        /// the members of the model's parent too.
        /// </summary>
        protected virtual bool ResolveReference(IBindingContext context, BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.Object == null)
            {
                reference.Object = context.Resolve(reference);
            }
            if (reference.Object == null && reference.Parent == null && modelInfo.ParentModel != null)
            {
                reference.Object = modelInfo.ParentModel.Members.GetMembersOfType(reference.ObjectType).FirstOrDefault(m => IsNameEquals(m.Name, reference.Name));
            }
            return reference.Object != null;
        }

        protected virtual bool AfterResolve(IBindingContext context, BinderModelInfo modelInfo)
        {
            return true;
        }

        /// <summary>
        /// Binds a key's or index's column reference to the column of that name in its table.
        /// </summary>
        protected bool ResolveColumnReferences(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            IDbObjectModel table = modelInfo.Model.Parent.Object ?? modelInfo.ParentModel;
            if (table == null)
            {
                return false;
            }

            reference.Object = table.Members.GetMembersOfType(DbObjectType.Column).FirstOrDefault(c => IsNameEquals(c.Name, reference.Name));
            return reference.Object != null;
        }

        protected bool IsNameEquals(string name, string other)
        {
            return BindingContext.IsNameEquals(name, other);
        }
    }
}

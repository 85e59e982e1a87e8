/*
 * Flattens every model reachable through Members into BinderModelInfo records, each with the
 * parent it was reached from, and tells the binding context which of them are roots before any
 * resolving. Resolvers are looked up by model type, with one default resolver for the rest. A
 * derived binder registers its resolvers through RegisterModelResolvers and supplies
 * CreateDefaultResolver. Bind returns every collected record, including those that never resolved.
 */
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Repository.Interfaces;

namespace Devart.SytaTor.Repository.Describe
{
    /// <summary>
    /// Binds a model graph in passes: each pass runs the resolvers of the models still unbound,
    /// until all are bound or a pass binds none more. Then each alter model is attached to its
    /// targets, the objects of its type and name under its parent.
    /// </summary>
    public abstract class DbObjectBinder : IDbObjectBinder
    {
        /// <summary>
        /// One resolver per model type; a type without an entry uses defaultResolver.
        /// </summary>
        private readonly Dictionary<DbObjectType, IModelResolver> resolvers = new Dictionary<DbObjectType, IModelResolver>();
        /// <summary>
        /// Created on first use by GetResolver, then reused for every type without a resolver of
        /// its own.
        /// </summary>
        private IModelResolver defaultResolver;

        protected DbObjectBinder(IIocContainer container, IBindingContext context)
        {
            Container = container;
            Context = context;
        }

        protected IIocContainer Container { get; }

        protected IBindingContext Context { get; }

        /// <summary>
        /// Only Server and Database models count as roots unless a derived binder overrides this.
        /// </summary>
        public virtual bool IsRoot(DbObjectType type)
        {
            return type == DbObjectType.Server || type == DbObjectType.Database;
        }

        public IList<BinderModelInfo> Bind(IEnumerable<IDbObjectModel> models)
        {
            List<BinderModelInfo> infos = new List<BinderModelInfo>();
            // A model reached twice, from two parents or through a cycle, is recorded once, with
            // the parent it was first reached from.
            HashSet<IDbObjectModel> seen = new HashSet<IDbObjectModel>();
            foreach (IDbObjectModel model in models)
            {
                Collect(model, null, infos, seen);
            }
            // Roots are handed to the context before any resolver runs.
            foreach (BinderModelInfo info in infos.Where(i => IsRoot(i.Model.Type)))
            {
                Context.AddRootObject(info.Model);
            }

            List<BinderModelInfo> pending = infos;
            while (pending.Count > 0)
            {
                // A resolver returns true when the model is bound; false keeps it for the next
                // pass, which may succeed once others are bound. E.g. 5 pending and 3 bind: 2 are
                // left for the next pass.
                List<BinderModelInfo> left = pending.Where(i => !GetResolver(i.Model.Type).Resolve(Context, i)).ToList();
                // No model bound in this pass, so another pass would change nothing; the rest stay
                // unbound and the loop ends.
                if (left.Count == pending.Count)
                {
                    break;
                }
                pending = left;
            }

            // Runs after all passes, for every collected alter model, bound or not.
            foreach (IAlterObjectModel alterModel in infos.Select(i => i.Model).OfType<IAlterObjectModel>())
            {
                AttachAlter(alterModel);
            }
            return infos;
        }

        protected void RegisterModelResolvers(IEnumerable<IModelResolver> modelResolvers)
        {
            foreach (IModelResolver resolver in modelResolvers)
            {
                // A later resolver for the same ModelType replaces an earlier one.
                resolvers[resolver.ModelType] = resolver;
            }
        }

        /// <summary>
        /// The resolver of the types that have none of their own.
        /// </summary>
        protected abstract IModelResolver CreateDefaultResolver();

        /// <summary>
        /// An alter model with no target stays unattached.
        /// </summary>
        protected virtual void OnTargetsEmpty(IAlterObjectModel alterModel)
        {
        }

        private void Collect(IDbObjectModel model, IDbObjectModel parent, List<BinderModelInfo> infos, HashSet<IDbObjectModel> seen)
        {
            if (!seen.Add(model))
            {
                return;
            }
            infos.Add(new BinderModelInfo(model, parent));
            // Members is copied to a list before the recursion walks it.
            foreach (IDbObjectModel member in model.Members.ToList())
            {
                Collect(member, model, infos, seen);
            }
        }

        private IModelResolver GetResolver(DbObjectType type)
        {
            if (resolvers.TryGetValue(type, out IModelResolver resolver))
            {
                return resolver;
            }
            return defaultResolver ?? (defaultResolver = CreateDefaultResolver());
        }

        private void AttachAlter(IAlterObjectModel alterModel)
        {
            IDbObjectModel parent = alterModel.Parent.Object;
            // Targets are the parent's non-alter members of the alter's type whose names match by
            // BindingContext.IsNameEquals, so one alter can be attached to several objects; an
            // alter with no parent object gets none.
            List<IDbObjectModel> targets = parent == null
                ? new List<IDbObjectModel>()
                : parent.Members.GetMembersOfType(alterModel.Type).Where(m => !(m is IAlterObjectModel) && BindingContext.IsNameEquals(m.Name, alterModel.Name)).ToList();
            if (targets.Count == 0)
            {
                OnTargetsEmpty(alterModel);
            }
            foreach (DbObjectModel target in targets)
            {
                target.AddAlter(alterModel);
            }
        }
    }
}

/*
 * Resolves Oracle trigger models. After the inherited resolution, the CreateDatabase reference,
 * which holds the trigger's target, also registers the trigger as a dependency of that target.
 */
using Devart.SytaTor;
using Devart.SytaTor.Repository.Interfaces;
using Devart.Shell;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleTriggerModelResolver : OracleServerModelResolver
    {
        public OracleTriggerModelResolver(IIocContainer container) 
            : base(container)
        {

        }

        public override DbObjectType ModelType
        {
            get
            {
                return DbObjectType.Trigger;
            }
        }

        protected override bool ResolveReference(IBindingContext context, BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            bool result = base.ResolveReference(context, modelInfo, reference);

            if (reference.ReferenceType == DbObjectReferenceType.CreateDatabase)
            {
                result &= ResolveTargetOfTrigger(modelInfo, reference);
            }

            return result;
        }

        private bool ResolveTargetOfTrigger(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            IDbObjectModel model = modelInfo.Model;
            bool flag = false;

            // If the target is bound and ModelResolving is already set, this returns true without
            // adding the dependency again. An unbound target returns false.
            if ((flag = reference.Object != null) && modelInfo.Status.HasFlag(BindStatus.ModelResolving))
            {
                return true;
            }

            if (flag)
            {
                // The first successful pass sets ModelResolving, so later passes skip
                // AddDependency.
                modelInfo.Status |= BindStatus.ModelResolving;
                reference.Object.AddDependency(model);
            }

            return flag;
        }
    }
}

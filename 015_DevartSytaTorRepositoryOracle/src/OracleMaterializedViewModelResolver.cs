/*
 * Resolves materialized view references. Every reference goes through the inherited resolution
 * first, and a reference of type 303 is also bound to a member of the parent model with the same
 * name.
 */
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Repository.Describe;
using Devart.SytaTor.Repository.Interfaces;
using Devart.Shell;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleMaterializedViewModelResolver : OracleServerModelResolver
    {
        public OracleMaterializedViewModelResolver(IIocContainer container) 
            : base(container)
        {

        }

        public override DbObjectType ModelType
        {
            get
            {
                return DbObjectType.MaterializedView;
            }
        }

        protected override bool ResolveReference(IBindingContext context, BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            bool result = base.ResolveReference(context, modelInfo, reference);

            // For type 303 the result is true only when both the base resolution and the member
            // lookup succeed.
            if ((int)reference.ReferenceType == 303)
            {
                result &= ResolveClusterReference(modelInfo, reference);
            }

            return result;
        }

        /// <summary>
        /// Takes the first of the parent model's members of the reference's object type whose name
        /// matches. If none matches it returns false and leaves the reference unbound.
        /// </summary>
        private bool ResolveClusterReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            IDbObjectModel dbObjectModel = (from m in modelInfo.ParentModel.Members.GetMembersOfType(reference.ObjectType)
                where IsNameEquals(m.Name, reference.Name)
                select m).FirstOrDefault();
            if (dbObjectModel == null)
            {
                return false;
            }
            
            // A match adds the ModelResolving flag to the bind status before the reference is
            // bound.
            modelInfo.Status |= BindStatus.ModelResolving;
            reference.Object = dbObjectModel;
            
            return true;
        }
    }
}

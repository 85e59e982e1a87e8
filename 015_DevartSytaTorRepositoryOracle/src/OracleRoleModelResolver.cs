/*
 * Resolves Oracle role models, whose ModelType is ServerRole. Owner references are bound to the
 * user among the parent model's users whose name matches exactly, and every other reference goes
 * to the inherited resolver.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Repository.Describe;
using Devart.SytaTor.Repository.Interfaces;
using Devart.Shell;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleRoleModelResolver : OracleServerModelResolver
    {
        public OracleRoleModelResolver(IIocContainer container) 
            : base(container)
        {

        }

        public override DbObjectType ModelType
        {
            get
            {
                return DbObjectType.ServerRole;
            }
        }

        protected override bool ResolveReference(IBindingContext context, BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.ReferenceType == DbObjectReferenceType.Owner)
            {
                return ResolveOwnerReference(modelInfo, reference);
            }

            return base.ResolveReference(context, modelInfo, reference);
        }
        
        /// <summary>
        /// On a match the owner reference points at the user, and the user gets a new
        /// DbObjectReference pointing back at the role, so the link runs both ways. Returns false
        /// when no user name matches exactly, since string == is case-sensitive.
        /// </summary>
        private bool ResolveOwnerReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            foreach (OracleUserModel member in modelInfo.ParentModel.Members.GetMembersOfType(DbObjectType.User))
            {
                if (member.Name == reference.Name)
                {
                    reference.Object = member;
                    // The back reference sets only Object, and its other properties keep whatever
                    // defaults DbObjectReference gives them.
                    IDbObjectReference dbObjectReference = new DbObjectReference();
                    dbObjectReference.Object = modelInfo.Model;
                    ((DbObjectModel)member).AddReference(dbObjectReference);

                    return true;
                }
            }

            return false;
        }
    }
}

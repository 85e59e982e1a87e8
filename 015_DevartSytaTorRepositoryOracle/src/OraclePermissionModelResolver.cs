/*
 * Resolves Oracle permission models. Owner references are handled here, and every other reference
 * type goes to the inherited resolver. The owner is looked up by name among the parent model's
 * users or database roles. On a match the permission is bound to that principal and also
 * registered on it through AddObjectPermission.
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
    internal class OraclePermissionModelResolver : OracleServerModelResolver
    {
        public OraclePermissionModelResolver(IIocContainer container) 
            : base(container)
        {

        }

        public override DbObjectType ModelType
        {
            get
            {
                return DbObjectType.Permission;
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

        private bool ResolveOwnerReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            // A reference whose ObjectType is User searches the users; any other object type
            // searches the DatabaseRole members.
            if (reference.ObjectType == DbObjectType.User)
            {
                foreach (OracleUserModel member in modelInfo.ParentModel.Members.GetMembersOfType(DbObjectType.User))
                {
                    // Names are compared with string ==, which is an exact, case-sensitive ordinal
                    // match.
                    if (member.Name == reference.Name)
                    {
                        // The first match wins: the reference points at the principal, and the
                        // permission is added to it.
                        reference.Object = member;
                        ((OraclePrincipalModel)member).AddObjectPermission((OraclePermissionModel)(object)modelInfo.Model);
                        return true;
                    }
                }
            }
            else
            {
                foreach (OracleRoleModel member2 in modelInfo.ParentModel.Members.GetMembersOfType(DbObjectType.DatabaseRole))
                {
                    if (member2.Name == reference.Name)
                    {
                        reference.Object = member2;
                        ((OraclePrincipalModel)member2).AddObjectPermission((OraclePermissionModel)(object)modelInfo.Model);
                        return true;
                    }
                }
            }

            // If no principal of the right kind has this name, the reference stays unbound and the
            // method reports failure.
            return false;
        }
    }
}
